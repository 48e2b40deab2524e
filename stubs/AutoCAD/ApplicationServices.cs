// Stand-in for AutoCAD's managed API (ApplicationServices): AutoCAD is the host program and is not rebuilt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Windows;

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        static readonly Dictionary<string, object> SystemVariables = new Dictionary<string, object> { { "BACKGROUNDPLOT", (short)2 } };
        internal static readonly List<ContextMenuExtension> DefaultContextMenuExtensions = new List<ContextMenuExtension>();

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();
        public static Version Version { get; } = new Version(18, 0, 55, 0);

        public static object GetSystemVariable(string name) => SystemVariables[name.ToUpperInvariant()];
        public static void SetSystemVariable(string name, object value) => SystemVariables[name.ToUpperInvariant()] = value;
        public static void AddDefaultContextMenuExtension(ContextMenuExtension extension) => DefaultContextMenuExtensions.Add(extension);
        public static void RemoveDefaultContextMenuExtension(ContextMenuExtension extension) => DefaultContextMenuExtensions.Remove(extension);
    }

    public class DocumentCollection
    {
        readonly List<Document> documents = new List<Document>();

        public Document MdiActiveDocument { get; private set; }
        public int Count => documents.Count;

        // Opens a drawing in the stand-in's text format (see Database) and makes it the active document.
        public Document Open(string fileName)
        {
            documents.Add(MdiActiveDocument = new Document(fileName));
            return MdiActiveDocument;
        }
    }

    public class Document
    {
        internal Document(string fileName)
        {
            Name = fileName;
            Database = new Database(File.ReadAllLines(fileName));
        }

        public string Name { get; }
        public Database Database { get; }
        public Editor Editor { get; } = new Editor();

        // Runs each command of the string: the [CommandMethod] of that name in a loaded assembly.
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand)
        {
            // The commands run at once, before this call returns, and activate, wrapUpInactiveDoc
            // and echoCommand are ignored; AutoCAD instead queues the string to its command line
            // and runs it only after the calling code has returned.
            foreach (string name in command.Split(new[] { ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                MethodInfo method = AppDomain.CurrentDomain.GetAssemblies()
                    .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "acad"))
                    .SelectMany(a => a.GetTypes()).SelectMany(t => t.GetMethods())
                    .FirstOrDefault(m => m.GetCustomAttributes(typeof(CommandMethodAttribute), false)
                        .Any(c => string.Equals(((CommandMethodAttribute)c).GlobalName, name, StringComparison.OrdinalIgnoreCase)));
                if (method == null)
                    Editor.WriteMessage("\nUnknown command \"" + name.ToUpperInvariant() + "\".\n");
                else
                    method.Invoke(method.IsStatic ? null : Activator.CreateInstance(method.DeclaringType), null);
            }
        }
    }
}
