// Stand-in for AutoCAD's managed API (PlottingServices): AutoCAD is the host program and is not rebuilt.
// The devices are the .pc3 files of the Plotters folder beside this assembly: one medium a line,
// "<canonical name> <width> <height> <lower-left x> <y> <upper-right x> <y>" (printable area, millimetres).
// The engine writes a one-page PDF of the chosen medium; nothing of the drawing is rendered.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.PlottingServices
{
    public enum RefreshCode { All }

    public static class PlotConfigManager
    {
        public static PlotConfig CurrentConfig { get; private set; }
        public static void SetCurrentConfig(string deviceName) => CurrentConfig = PlotConfig.Load(deviceName);
        public static void RefreshList(RefreshCode code) => CurrentConfig = CurrentConfig == null ? null : PlotConfig.Load(CurrentConfig.DeviceName);
    }

    public class MediaBounds
    {
        public Point2d PageSize { get; internal set; }
        public Point2d LowerLeftPrintableArea { get; internal set; }
        public Point2d UpperRightPrintableArea { get; internal set; }
    }

    public class PlotConfig
    {
        readonly Dictionary<string, MediaBounds> media = new Dictionary<string, MediaBounds>();

        internal string DeviceName { get; private set; }
        public StringCollection CanonicalMediaNames { get; } = new StringCollection();

        public MediaBounds GetMediaBounds(string canonicalMediaName) =>
            media.TryGetValue(canonicalMediaName ?? "", out MediaBounds b) ? b : throw new InvalidOperationException("eInvalidInput");

        internal static PlotConfig Load(string deviceName)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(PlotConfig).Assembly.Location), "Plotters", deviceName ?? "");
            if (!File.Exists(file)) throw new InvalidOperationException("eDeviceNotFound");

            PlotConfig config = new PlotConfig { DeviceName = deviceName };
            foreach (string line in File.ReadAllLines(file).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                string[] f = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                double[] n = f.Skip(1).Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
                config.CanonicalMediaNames.Add(f[0]);
                config.media[f[0]] = new MediaBounds { PageSize = new Point2d(n[0], n[1]),
                    LowerLeftPrintableArea = new Point2d(n[2], n[3]), UpperRightPrintableArea = new Point2d(n[4], n[5]) };
            }
            return config;
        }
    }

    public class PlotInfo : IDisposable
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        public void Dispose() { }
    }

    public enum MatchingPolicy { MatchEnabled }

    public class PlotInfoValidator : IDisposable
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }

        // Throws when the override settings name no medium of their device.
        public void Validate(PlotInfo info) =>
            PlotConfig.Load(info.OverrideSettings.PlotConfigurationName).GetMediaBounds(info.OverrideSettings.CanonicalMediaName);

        public void Dispose() { }
    }

    public enum ProcessPlotState { NotPlotting, ForegroundPlotting }

    public static class PlotFactory
    {
        public static ProcessPlotState ProcessPlotState { get; internal set; }
        public static PlotEngine CreatePublishEngine() => new PlotEngine();
    }

    public class PlotEngine : IDisposable
    {
        PlotInfo plotInfo;
        string fileName;

        /// <summary>
        /// The dialog and parameters are ignored, and no call order is checked, so EndDocument
        /// works without BeginPlot or BeginPage; AutoCAD's engine throws when its Begin and End
        /// calls come out of order.
        /// </summary>
        public void BeginPlot(PlotProgressDialog dialog, object parameters) => PlotFactory.ProcessPlotState = ProcessPlotState.ForegroundPlotting;

        /// <summary>
        /// Copies and plotToFile are ignored: EndDocument writes fileName in either case, where
        /// AutoCAD sends the plot to the device when plotToFile is false.
        /// </summary>
        public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            this.plotInfo = plotInfo;
            this.fileName = fileName;
        }

        public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastSheet, object parameters) { }
        public void BeginGenerateGraphics(object parameters) { }
        public void EndGenerateGraphics(object parameters) { }
        public void EndPage(object parameters) { }

        // Writes the file named in BeginDocument: one page of the medium, turned by the plot rotation.
        public void EndDocument(object parameters)
        {
            PlotSettings s = plotInfo.OverrideSettings;
            bool turned = s.PlotRotation == PlotRotation.Degrees090 || s.PlotRotation == PlotRotation.Degrees270;
            double w = (turned ? s.PlotPaperSize.Y : s.PlotPaperSize.X) * 72 / 25.4;
            double h = (turned ? s.PlotPaperSize.X : s.PlotPaperSize.Y) * 72 / 25.4;
            string[] objects = { "<</Type/Catalog/Pages 2 0 R>>", "<</Type/Pages/Kids[3 0 R]/Count 1>>",
                string.Format(CultureInfo.InvariantCulture, "<</Type/Page/Parent 2 0 R/MediaBox[0 0 {0:0.##} {1:0.##}]>>", w, h) };

            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.AppendFormat("{0} 0 obj\n{1}\nendobj\n", i + 1, objects[i]);
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 4\n0000000000 65535 f \n");
            offsets.ForEach(o => pdf.AppendFormat("{0:D10} 00000 n \n", o));
            pdf.AppendFormat("trailer\n<</Size 4/Root 1 0 R>>\nstartxref\n{0}\n%%EOF\n", xref);
            File.WriteAllText(fileName, pdf.ToString(), Encoding.ASCII);

            Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage(
                "\nPlotted \"" + fileName + "\" with " + s.PlotConfigurationName + ", " + s.CanonicalMediaName + ", " + s.PlotRotation + ".\n");
        }

        public void EndPlot(object parameters) => PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting;
        public void Dispose() => PlotFactory.ProcessPlotState = ProcessPlotState.NotPlotting;
    }

    public class PlotProgressDialog : IDisposable
    {
        /// <summary>
        /// Nothing is shown: the constructor ignores its arguments, and the On methods and
        /// IsVisible have no effect, where AutoCAD displays a progress window.
        /// </summary>
        public PlotProgressDialog(bool isPreview, int numberOfSheets, bool showCancelSheetButton) { }

        public int PlotProgressPos { get; set; }
        public int LowerPlotProgressRange { get; set; }
        public int UpperPlotProgressRange { get; set; }
        public int SheetProgressPos { get; set; }
        public int LowerSheetProgressRange { get; set; }
        public int UpperSheetProgressRange { get; set; }
        public bool IsVisible { get; set; }

        public void OnBeginPlot() { }
        public void OnBeginSheet() { }
        public void OnEndSheet() { }
        public void OnEndPlot() { }
        public void Dispose() { }
    }

    public class PlotPageInfo : IDisposable
    {
        public void Dispose() { }
    }
}
