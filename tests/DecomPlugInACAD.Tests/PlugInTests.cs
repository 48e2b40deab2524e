using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Autodesk.AutoCAD.ApplicationServices;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ElroNex.Tests
{
    // Drives the plug-in as AutoCAD does: VallelixMain and Initialize, a drawing, a click on its menu item.
    public class PlugInTests : IDisposable
    {
        const string DpsKey = @"SOFTWARE\Selnevel\imagePROGRAF Direct Print & Share\";
        const string AcadKey = @"Autodesk\AutoCAD\R18.0\ACAD-8001:409";

        readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        readonly List<Action> restore = new List<Action>();
        VallelixMain main;

        public PlugInTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "out"));
            string recorder = Path.Combine(dir, "dps");
            File.WriteAllText(recorder, "#!/bin/sh\necho \"$1 $2\" > \"$0.txt\"\n");
            Process.Start("chmod", "+x " + recorder).WaitForExit();
            SetValue(Registry.CurrentUser, DpsKey + "Settings", "AutoCadDataFolder", Path.Combine(dir, "out"));
            SetValue(Registry.LocalMachine, DpsKey + "Installation", "ExePath", recorder);
            SetLocale("409");
        }

        public void Dispose()
        {
            main?.Terminate();
            restore.Reverse();
            restore.ForEach(r => r());
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        void SetValue(RegistryKey hive, string key, string name, string value)
        {
            RegistryKey k = hive.CreateSubKey(key);
            object old = k.GetValue(name);
            restore.Add(() => { if (old == null) k.DeleteValue(name, false); else k.SetValue(name, old); });
            if (value == null) k.DeleteValue(name, false); else k.SetValue(name, value);
        }

        void SetLocale(string id)
        {
            SetValue(Registry.CurrentUser, @"SOFTWARE\Autodesk\AutoCAD\R18.0", "CurVer", "ACAD-8001:409");
            SetValue(Registry.LocalMachine, @"SOFTWARE\Autodesk\Hardcopy", AcadKey, "AutoCAD 2010");
            SetValue(Registry.LocalMachine, @"SOFTWARE\" + AcadKey, "LocaleID", id);
        }

        static Autodesk.AutoCAD.Windows.MenuItem Item => Application.DefaultContextMenuExtensions.Single().MenuItems.Single();

        void Load()
        {
            main = new VallelixMain();
            main.Initialize();
        }

        // Opens a drawing whose sheet Layout1 has the medium and paper size given, chooses the menu item,
        // and returns what the command line showed.
        string Print(string media, string size, string margins = "0,0,0,0", string current = "Layout1")
        {
            string drawing = Path.Combine(dir, "d.txt");
            File.WriteAllText(drawing, "CurrentLayout=" + current + "\n[Model]\nModelType=True\n[Layout1]\nModelType=False\nCanonicalMediaName=" + media
                + "\nPlotPaperSize=" + size + "\nPlotPaperMargins=" + margins + "\nPlotType=Layout\nPlotPaperUnits=Millimeters\n");
            if (main == null) Load();
            Application.DocumentManager.Open(drawing);
            TextWriter console = Console.Out;
            StringWriter commandLine = new StringWriter();
            Console.SetOut(commandLine);
            try { Item.PerformClick(); }
            finally { Console.SetOut(console); }
            Assert.Equal((short)2, Application.GetSystemVariable("BACKGROUNDPLOT"));
            return commandLine.ToString();
        }

        string Pdf(string name = "d_Layout1") => Path.Combine(dir, @"out\" + name + ".pdf");

        static string PageSize(string pdf) => Regex.Match(File.ReadAllText(pdf), @"/MediaBox\[0 0 ([\d.]+ [\d.]+)\]").Groups[1].Value;

        // What the Direct Print & Share stand-in was handed, or null when it was not started.
        string Dps()
        {
            string record = Path.Combine(dir, "dps.txt");
            for (int i = 0; i < 50 && !File.Exists(record); i++) Thread.Sleep(100);
            Thread.Sleep(100);
            return File.Exists(record) ? File.ReadAllText(record).Trim() : null;
        }

        [Fact]
        public void Load_AddsPdfOutputItemToDefaultContextMenu()
        {
            Load();
            Assert.Equal("CONTEXT", Application.DefaultContextMenuExtensions.Single().Title);
            Assert.Equal("PDF output", Item.Text);
            Assert.Equal(16, Item.Icon.Width);
        }

        [Fact]
        public void Unload_RemovesTheMenu()
        {
            Load();
            main.Terminate();
            main = null;
            Assert.Empty(Application.DefaultContextMenuExtensions);
        }

        [Fact]
        public void Load_WithJapaneseAutoCAD_TakesJapaneseMenuText()
        {
            SetLocale("411");
            Load();
            Assert.Equal("PDF出力", Item.Text);
        }

#if DEBUG
        [Fact]
        public void DebugBuild_LogsTheCultureBesideTheAssembly()
        {
            string log = Path.ChangeExtension(typeof(VallelixMain).Assembly.Location, "log");
            long before = File.Exists(log) ? new FileInfo(log).Length : 0;
            Load();
            using (FileStream s = File.OpenRead(log))
            {
                s.Seek(before, SeekOrigin.Begin);
                Assert.Contains("VallelixLocalize.CulStr:en-US", new StreamReader(s).ReadToEnd());
            }
        }
#endif

        [Fact]
        public void MenuClick_PlotsSheetToPdfAndHandsItToDirectPrintShare()
        {
            string commandLine = Print("ISO_full_bleed_A3_(420.00_x_297.00_MM)", "420,297");
            Assert.Contains("DWG To PDF.pc3, ISO_full_bleed_A3_(420.00_x_297.00_MM)", commandLine);
            Assert.Equal("1190.55 841.89", PageSize(Pdf()));
            Assert.Equal("/r " + Pdf(), Dps());
        }

        [Theory]
        [InlineData("400,280", "0,0,0,0", "ISO_full_bleed_A3_(420.00_x_297.00_MM), Degrees000", "1190.55 841.89")]   // nearest larger
        [InlineData("400,280", "10,20,10,20", "ISO_A3_(420.00_x_297.00_MM), Degrees000", "1190.55 841.89")]          // by margins
        [InlineData("1100,800", "0,0,0,0", "ISO_full_bleed_A0_(841.00_x_1189.00_MM), Degrees090", "3370.39 2383.94")] // fits only turned
        [InlineData("1500,2000", "0,0,0,0", "ISO_full_bleed_A0_(841.00_x_1189.00_MM), Degrees000", "2383.94 3370.39")] // none large enough
        public void MediumTheDeviceLacks_GetsTheMediumThatFits(string size, string margins, string chosen, string page)
        {
            Assert.Contains(chosen, Print("Custom_Medium", size, margins));
            Assert.Equal(page, PageSize(Pdf()));
        }

        [Fact]
        public void SecondPrintOfTheLayout_AddsNumber()
        {
            Print("ISO_full_bleed_A4_(210.00_x_297.00_MM)", "210,297");
            Print("ISO_full_bleed_A4_(210.00_x_297.00_MM)", "210,297");
            Assert.True(File.Exists(Pdf()));
            Assert.Equal("595.28 841.89", PageSize(Pdf("d_Layout1_1")));
        }

        [Theory]
        [InlineData("model layout current")]
        [InlineData("no DWG To PDF.pc3")]
        [InlineData("no writable output folder")]
        public void PrintError_WritesNoPdfAndStartsNothing(string error)
        {
            string pc3 = Path.Combine(Path.GetDirectoryName(typeof(Application).Assembly.Location), "Plotters", "DWG To PDF.pc3");
            string temp = Environment.GetEnvironmentVariable("TEMP");
            try
            {
                if (error == "no DWG To PDF.pc3") File.Move(pc3, pc3 + ".off");
                if (error == "no writable output folder")
                {
                    SetValue(Registry.CurrentUser, DpsKey + "Settings", "AutoCadDataFolder", Path.Combine(dir, "none"));
                    SetValue(Registry.LocalMachine, DpsKey + "Settings", "AutoCadDataFolder", null);
                    Environment.SetEnvironmentVariable("TEMP", Path.Combine(dir, "none"));
                }
                Print("ISO_full_bleed_A3_(420.00_x_297.00_MM)", "420,297", current: error == "model layout current" ? "Model" : "Layout1");
            }
            finally
            {
                if (File.Exists(pc3 + ".off")) File.Move(pc3 + ".off", pc3);
                Environment.SetEnvironmentVariable("TEMP", temp);
            }
            Assert.Empty(Directory.GetFiles(dir, "*.pdf"));
            Assert.Null(Dps());
        }

        [Fact]
        public void DirectPrintShareNotInstalled_PdfIsWrittenAndNothingStarted()
        {
            SetValue(Registry.LocalMachine, DpsKey + "Installation", "ExePath", null);
            Print("ISO_full_bleed_A3_(420.00_x_297.00_MM)", "420,297");
            Assert.True(File.Exists(Pdf()));
            Assert.Null(Dps());
        }
    }
}
