// Stand-in for AutoCAD's managed API (DatabaseServices): AutoCAD is the host program and is not rebuilt.
// A drawing is a text file, not a DWG: "CurrentLayout=<name>", then for each layout a line "[<name>]"
// followed by "<PlotSettings property>=<value>" lines (points "x,y", margins "left,bottom,right,top").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.PlottingServices;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class Database
    {
        internal readonly List<Layout> Layouts = new List<Layout>();
        internal string CurrentLayout;

        internal Database(string[] lines)
        {
            Layout layout = null;
            foreach (string line in lines.Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("#")))
            {
                if (line.StartsWith("["))
                {
                    Layouts.Add(layout = new Layout(line.Trim('[', ']')));
                    continue;
                }
                string[] pair = line.Split(new[] { '=' }, 2).Select(s => s.Trim()).ToArray();
                if (layout == null && pair[0] == "CurrentLayout")
                    CurrentLayout = pair[1];
                else
                    layout.Set(pair[0], pair[1]);
            }
        }

        public TransactionManager TransactionManager { get; } = new TransactionManager();
    }

    public class TransactionManager
    {
        public Transaction StartTransaction() => new Transaction();
    }

    public class Transaction : IDisposable
    {
        public DBObject GetObject(ObjectId id, OpenMode mode) => id.Object ?? throw new InvalidOperationException("eNullObjectId");
        /// <summary>
        /// Does nothing here, while AutoCAD aborts a transaction that is disposed without being
        /// committed.
        /// </summary>
        public void Dispose() { }
    }

    public struct ObjectId
    {
        internal ObjectId(DBObject target) { Object = target; }
        internal DBObject Object { get; }
    }

    public enum OpenMode { ForRead }

    public class DBObject : IDisposable
    {
        public ObjectId Id => new ObjectId(this);
        public void Dispose() { }
    }

    public struct Extents2d
    {
        public Extents2d(double minX, double minY, double maxX, double maxY) { MinPoint = new Point2d(minX, minY); MaxPoint = new Point2d(maxX, maxY); }
        public Point2d MinPoint { get; }
        public Point2d MaxPoint { get; }
    }

    public enum PlotType { Display, Extents, Limits, View, Window, Layout }
    public enum PlotRotation { Degrees000, Degrees090, Degrees180, Degrees270 }
    public enum PlotPaperUnit { Inches, Millimeters, Pixels }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }

        public bool ModelType { get; internal set; }
        internal string PlotConfigurationName { get; set; }
        public string CanonicalMediaName { get; internal set; }
        public Point2d PlotPaperSize { get; internal set; }
        public Extents2d PlotPaperMargins { get; internal set; }
        public PlotRotation PlotRotation { get; internal set; }
        public PlotType PlotType { get; internal set; }
        public bool PlotCentered { get; internal set; }
        public Point2d PlotOrigin { get; internal set; }
        public PlotPaperUnit PlotPaperUnits { get; internal set; }

        public void CopyFrom(PlotSettings other)
        {
            // Copies every public property that has a setter of any access: ModelType,
            // CanonicalMediaName, paper size, margins, rotation, plot type, centring, origin and
            // units. PlotConfigurationName is internal and so is not among them, while AutoCAD's
            // CopyFrom also copies the plot device.
            foreach (PropertyInfo p in typeof(PlotSettings).GetProperties().Where(p => p.CanWrite))
                p.SetValue(this, p.GetValue(other));
        }

        // One "Property=value" line of the drawing file.
        internal void Set(string name, string value)
        {
            PropertyInfo p = GetType().GetProperty(name);
            double[] n = value.Split(',').Select(v => double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : 0).ToArray();
            p.SetValue(this, p.PropertyType == typeof(Point2d) ? new Point2d(n[0], n[1])
                : p.PropertyType == typeof(Extents2d) ? new Extents2d(n[0], n[1], n[2], n[3])
                : p.PropertyType.IsEnum ? Enum.Parse(p.PropertyType, value)
                : Convert.ChangeType(value, p.PropertyType, CultureInfo.InvariantCulture));
        }
    }

    public class Layout : PlotSettings
    {
        internal Layout(string name) : base(false) { LayoutName = name; }
        public string LayoutName { get; }
    }

    // The layouts of the active document.
    public class LayoutManager
    {
        public static LayoutManager Current { get; } = new LayoutManager();
        static Database Db => Application.DocumentManager.MdiActiveDocument.Database;

        /// <summary>
        /// Setting only stores the name, even one that matches no layout, while AutoCAD switches
        /// the active layout and rejects a name it does not have.
        /// </summary>
        public string CurrentLayout { get => Db.CurrentLayout; set => Db.CurrentLayout = value; }
        public ObjectId GetLayoutId(string name) => Db.Layouts.Where(l => l.LayoutName == name).Select(l => l.Id).FirstOrDefault();
    }

    public class PlotSettingsValidator
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        // Throws "eDeviceNotFound" for a device with no .pc3, "eInvalidInput" for a medium the device lacks.
        public void SetPlotConfigurationName(PlotSettings settings, string plotDeviceName, string mediaName)
        {
            MediaBounds b = PlotConfig.Load(plotDeviceName).GetMediaBounds(mediaName);
            settings.PlotConfigurationName = plotDeviceName;
            settings.CanonicalMediaName = mediaName;
            settings.PlotPaperSize = b.PageSize;
            settings.PlotPaperMargins = new Extents2d(b.LowerLeftPrintableArea.X, b.LowerLeftPrintableArea.Y,
                b.PageSize.X - b.UpperRightPrintableArea.X, b.PageSize.Y - b.UpperRightPrintableArea.Y);
        }

        public void SetPlotCentered(PlotSettings settings, bool centered) => settings.PlotCentered = centered;
        public void SetPlotOrigin(PlotSettings settings, Point2d origin) => settings.PlotOrigin = origin;
        public void SetPlotPaperUnits(PlotSettings settings, PlotPaperUnit units) => settings.PlotPaperUnits = units;
        public void SetPlotRotation(PlotSettings settings, PlotRotation rotation) => settings.PlotRotation = rotation;
    }
}
