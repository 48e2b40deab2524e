// Stand-in for AutoCAD's managed API (Runtime, Geometry, EditorInput, Windows, Internal):
// AutoCAD is the host program and is not rebuilt; only what the plug-in calls is here.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName) { GlobalName = globalName; }
        public string GlobalName { get; }
    }
}

namespace Autodesk.AutoCAD.Geometry
{
    public struct Point2d
    {
        public Point2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }
}

namespace Autodesk.AutoCAD.EditorInput
{
    public class Editor
    {
        // AutoCAD's command line is standard output here.
        public void WriteMessage(string message) => Console.Write(message);
    }
}

namespace Autodesk.AutoCAD.Windows
{
    public class ContextMenuExtension
    {
        public string Title { get; set; }
        public List<MenuItem> MenuItems { get; } = new List<MenuItem>();
    }

    public class MenuItem
    {
        public MenuItem(string text) { Text = text; }
        public string Text { get; }
        public Icon Icon { get; set; }
        public event EventHandler Click;

        // The user chooses the item.
        internal void PerformClick() => Click?.Invoke(this, EventArgs.Empty);
    }
}

namespace Autodesk.AutoCAD.Internal
{
    // Imported by the plug-in; nothing of it is called.
    static class Utils { }
}
