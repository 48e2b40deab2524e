// Stand-in for AutoCAD itself (acad.exe), for one run: opens a drawing, loads the plug-in as NETLOAD does,
// shows the default right-click menu and chooses each item, then unloads the plug-in and shows the menu again.
// Usage: mono acad.exe <plug-in dll> <drawing file>
using System;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices
{
    static class Program
    {
        static void Main(string[] args)
        {
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => new AssemblyName(e.Name).Name == "acad" ? typeof(Program).Assembly : null;
            Application.DocumentManager.Open(args[1]);

            // First throws when no type implements IExtensionApplication. AutoCAD's NETLOAD also
            // loads assemblies that have none.
            Type appType = Assembly.LoadFrom(args[0]).GetTypes().First(t => typeof(IExtensionApplication).IsAssignableFrom(t));
            IExtensionApplication app = (IExtensionApplication)Activator.CreateInstance(appType);
            app.Initialize();
            ShowMenu();
            foreach (MenuItem item in Application.DefaultContextMenuExtensions.SelectMany(x => x.MenuItems).ToList())
            {
                Console.WriteLine("Choose: " + item.Text);
                item.PerformClick();
            }

            app.Terminate();
            ShowMenu();
        }

        static void ShowMenu()
        {
            Console.WriteLine("Default right-click menu:");
            foreach (ContextMenuExtension extension in Application.DefaultContextMenuExtensions)
            {
                Console.WriteLine("  " + extension.Title);
                foreach (MenuItem item in extension.MenuItems)
                    Console.WriteLine("    " + item.Text + (item.Icon == null ? " (no icon)" : " (icon " + item.Icon.Width + "x" + item.Icon.Height + ")"));
            }
        }
    }
}
