// Stand-in for AutoCAD, which is not served here and cannot run on this machine.
// It holds only the members of AutoCAD's .NET API that the plug-in calls, and Main does
// acad.exe's part: AutoCAD [/p PROFILE] PLUGIN.dll loads the plug-in (NETLOAD), reads
// commands from standard input, and unloads the plug-in at the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;

namespace Autodesk.AutoCAD.Runtime
{
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }  // end of IExtensionApplication interface

    [AttributeUsage(AttributeTargets.Method)]
    public class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public string GlobalName { get; }
    }  // end of CommandMethodAttribute class

    internal static class Host
    {
        internal static void Main(string[] args)
        {
            int pluginArg = 0;
            if (args.Length > 2 && args[0].Equals("/p", StringComparison.OrdinalIgnoreCase))
            {
                Application.SetSystemVariable("CPROFILE", args[1]);
                pluginArg = 2;
            }
            if (args.Length != pluginArg + 1)
            {
                Console.Error.WriteLine("usage: AutoCAD [/p PROFILE] PLUGIN.dll");
                Environment.Exit(2);
            }

            // NETLOAD: every public IExtensionApplication is created and initialized
            Assembly plugin = Assembly.LoadFrom(System.IO.Path.GetFullPath(args[pluginArg]));
            List<IExtensionApplication> apps = plugin.GetExportedTypes()
                .Where(t => typeof(IExtensionApplication).IsAssignableFrom(t) && !t.IsAbstract)
                .Select(t => (IExtensionApplication)Activator.CreateInstance(t))
                .ToList();
            foreach (IExtensionApplication app in apps)
            {
                app.Initialize();
            }

            Console.Write("Command: ");
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                line = line.Trim();
                MethodInfo command = plugin.GetExportedTypes()
                    .SelectMany(t => t.GetMethods())
                    .FirstOrDefault(m => m.GetCustomAttribute<CommandMethodAttribute>() is CommandMethodAttribute a
                        && a.GlobalName.Equals(line, StringComparison.OrdinalIgnoreCase));
                if (command != null)
                {
                    // A new instance of the declaring class serves each call, unlike AutoCAD,
                    // which keeps one instance per document.
                    command.Invoke(Activator.CreateInstance(command.DeclaringType), null);
                }
                else if (line.Length > 0)
                {
                    try
                    {
                        object value = Application.GetSystemVariable(line);
                        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} = {1:0.####}",
                            line.ToUpperInvariant(), value));
                    }
                    catch (KeyNotFoundException)
                    {
                        Console.WriteLine("Unknown command \"" + line.ToUpperInvariant() + "\".");
                    }
                }
                Console.Write("\nCommand: ");
            }

            // AutoCAD closing: the plug-in is unloaded
            Console.WriteLine();
            foreach (IExtensionApplication app in apps)
            {
                app.Terminate();
            }
        }  // end of Main()
    }  // end of Host class
}  // end of Autodesk.AutoCAD.Runtime namespace

namespace Autodesk.AutoCAD.ApplicationServices
{
    public static class Application
    {
        private static readonly Dictionary<string, object> Variables =
            new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
            {
                { "CPROFILE", "<<Unnamed Profile>>" },
            };

        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        public static object GetSystemVariable(string name)
        {
            // VIEWTWIST is the twist of the active document's current view
            if (name.Equals("VIEWTWIST", StringComparison.OrdinalIgnoreCase))
            {
                using (ViewTableRecord view = DocumentManager.MdiActiveDocument.Editor.GetCurrentView())
                {
                    return view.ViewTwist;
                }
            }
            return Variables[name];
        }

        public static void SetSystemVariable(string name, object value)
        {
            // Any name is stored here, read-only ones such as CPROFILE included, unlike AutoCAD,
            // which refuses to set those.
            Variables[name] = value;
        }
    }  // end of Application class

    public class DocumentCollection
    {
        /// <summary>
        /// There is always an active document here, unlike AutoCAD, where this is null while no
        /// drawing is open.
        /// </summary>
        public Document MdiActiveDocument { get; } = new Document();
    }  // end of DocumentCollection class

    public class Document
    {
        public Editor Editor { get; } = new Editor();
    }  // end of Document class
}  // end of Autodesk.AutoCAD.ApplicationServices namespace

namespace Autodesk.AutoCAD.EditorInput
{
    public enum PromptStatus
    {
        OK,
        Cancel,
    }  // end of PromptStatus enum

    public class PromptDoubleResult
    {
        internal PromptDoubleResult(PromptStatus status, double value)
        {
            Status = status;
            Value = value;
        }

        public PromptStatus Status { get; }
        public double Value { get; }
    }  // end of PromptDoubleResult class

    public class Editor
    {
        private double viewTwist;

        // reads an angle in degrees from standard input and gives it in radians;
        // an empty line, the end of input or anything but a number cancels, as Esc does
        public PromptDoubleResult GetAngle(string message)
        {
            Console.Write(message);
            if (double.TryParse(Console.ReadLine(), NumberStyles.Float, CultureInfo.InvariantCulture, out double degrees))
            {
                return new PromptDoubleResult(PromptStatus.OK, degrees * Math.PI / 180.0);
            }
            return new PromptDoubleResult(PromptStatus.Cancel, 0.0);
        }

        // the current view is handed out as a copy, and changes only through SetCurrentView
        public ViewTableRecord GetCurrentView()
        {
            return new ViewTableRecord { ViewTwist = viewTwist };
        }

        public void SetCurrentView(ViewTableRecord view)
        {
            viewTwist = view.ViewTwist;
        }
    }  // end of Editor class
}  // end of Autodesk.AutoCAD.EditorInput namespace

namespace Autodesk.AutoCAD.DatabaseServices
{
    // AutoCAD's record wraps native memory and must be disposed; here it holds none to release
    public class ViewTableRecord : IDisposable
    {
        public double ViewTwist { get; set; }

        public void Dispose()
        {
        }
    }  // end of ViewTableRecord class
}  // end of Autodesk.AutoCAD.DatabaseServices namespace
