/*
 * Provides an AutoCAD extension's startup and shutdown hooks, one command, and a static holder of
 * paths, registry key strings and lookup lists. AutoCAD calls Initialize on load, which first
 * touches Globals and so runs all of its static initializers, in textual order, before loading a
 * second assembly from the bundle folder. Initialize and Terminate each compare the active profile
 * name with MyProfileNm, though they read it in different ways. The command method only forwards
 * to RotateView. Globals fields that are built from other fields rely on those fields being
 * declared above them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.Runtime;

#pragma warning disable NETSDK1205

namespace MyCompany
{

    // You can create multiple classes to inherit from IExtensionApplication, but only one of them will be used to initialize
    // on Autocad Startup: .entrypoints in PackageContents.xml, or by the alphabetical order of the underlying dlls. 
    public class MyApp : Autodesk.AutoCAD.Runtime.IExtensionApplication
    {       
        /// <summary>
        /// Runs once when AutoCAD loads this extension. The LoadFrom call sits inside a try with an
        /// empty catch, so a missing or unloadable SomeOtherAssembly.dll is ignored and startup
        /// goes on. The path comes from BndlPath, which has no trailing separator, so the relative
        /// part is joined by Path.Combine.
        /// </summary>
        public void Initialize()
        {
        
            // loading a .Net Core assembly - if your plugin needs multiple, simply load them all
            try
            { 
                System.Reflection.Assembly.LoadFrom(Path.Combine(Globals.BndlPath,
                    "Contents\\SomeOtherAssembly.dll"));
            }
            catch { }

            // Reads the profile through the same helper that backs Globals.CurrentProfile. The
            // comparison with == is ordinal and case-sensitive, so a profile named "myprofile"
            // does not match.
            string currentProfile = Globals.CurrentProfile;
            if (currentProfile == Globals.MyProfileNm)
            { 
                // commands that execute on startup
            }

        }  // end of Initialize()

        /// <summary>
        /// Runs when the extension is unloaded. It reads the CPROFILE system variable directly
        /// rather than going through Globals.CurrentProfile, and casts the returned object to
        /// string.
        /// </summary>
        public void Terminate()
        {
            // executed when plugin is unloaded
            string currentProfile = (string)Application.GetSystemVariable("CPROFILE");
            if (currentProfile == Globals.MyProfileNm)
            {
                // executed on unload if profile is active
            }

        }  // end of Terminate()

    }  // end of MyApp class


    // Example of AutoCAD command
    public class MyCommands
    {
        /// <summary>
        /// Registers the command name typed at the AutoCAD prompt. The method holds no logic and
        /// passes straight to RotateView.
        /// </summary>
        [Autodesk.AutoCAD.Runtime.CommandMethod("MyRotateViewCommand")]
        public void StartRotateView()
        {
            DalnoLio.Acad.Views.RotateView();
        }
    }  // end of MyCommands class

    ////////////////////////  commands and globals go here ////////////////////  		

    // created globals so I don't have to keep making calls to system libraries
    internal class Globals
    {   
        /// <summary>
        /// Unlike the fields below, this is a property, so each read calls GetCurrentProfile again
        /// and reflects the profile active at that moment.
        /// </summary>
        internal static string CurrentProfile
        {
            get => DalnoLio.Acad.Workspace.GetCurrentProfile(); // returns profile name
        }

        internal static string LocalAppData = System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.LocalApplicationData);
        /// <summary>
        /// Built by string concatenation rather than Path.Combine, so the suffix carries its own
        /// leading backslash and the result has no trailing separator.
        /// </summary>
        internal static string AppData = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + 
                                         @"\Autodesk\C3D 2026";
        internal static string ProgramData = System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.CommonApplicationData);
        internal static string ProgramFiles = System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.ProgramFiles);
        internal static string UserDesktop = System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.DesktopDirectory);  
        /// <summary>
        /// Is null when the LOGONSERVER environment variable is not set.
        /// </summary>
        internal static string LogonServer = Environment.GetEnvironmentVariable("LOGONSERVER");
        internal static string Assemblypath = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);

        /// <summary>
        /// These are subkey paths without a hive prefix. They are meant to be opened under the
        /// local-machine and current-user hives.
        /// </summary>
        internal static string Hklm = @"SOFTWARE\Autodesk\AutoCAD\R25.1\ACAD-9102";
        internal static string Hkcu = @"Software\Autodesk\AutoCAD\R25.1\ACAD-9100:409";
        internal static string MyProfileNm = "MyProfile";
        /// <summary>
        /// Evaluated once, when the type initializer runs, using CurrentProfile at that moment. A
        /// later profile switch does not change it. Hkcu must stay declared above this line,
        /// because static initializers run in order and a later field would still be null here.
        /// </summary>
        internal static string CurrentProfileKey = Hkcu + @"\Profiles\" + CurrentProfile;
        internal static string StndRoot = @"C:\MyC3DFiles\Stnd";
        internal static string StndPath = Path.Combine(StndRoot, "C3D2026");
        internal static string AddinsPath = Path.Combine(StndRoot, "Addins");
        internal static string StndUserPath = Path.Combine(StndRoot, @"users\MyC3D2026");
        internal static string TempPath = Path.Combine(StndRoot, "Temp");
        /// <summary>
        /// Keeps a trailing backslash, unlike BndlPath, so callers that append a file name directly
        /// get a valid path.
        /// </summary>
        internal static string UserSettingsPath = Path.Combine(LocalAppData, @"Autodesk,_Inc\MyCompany\");
        /// <summary>
        /// Later fields add segments by concatenation that starts with a backslash (MenuPath) or
        /// through Path.Combine (ArgPath), so adding a trailing separator here would double it in
        /// MenuPath.
        /// </summary>
        internal static string BndlPath = System.Environment.GetFolderPath(
            System.Environment.SpecialFolder.ApplicationData) +
            @"\Autodesk\ApplicationPlugins\MyExtension25.1.bundle";  // don't add folder separator at end
        /// <summary>
        /// With the values shown, this resolves to BndlPath\Res\MyProfile.arg. Changing MyProfileNm
        /// changes both the profile check and this file name.
        /// </summary>
        internal static string ArgPath = Path.Combine(BndlPath, @"Res\" + MyProfileNm + ".arg");

        /// <summary>
        /// These are concatenated onto ProgramData, which has no trailing separator, so each suffix
        /// starts with a backslash.
        /// </summary>
        internal static string PayItemFile = ProgramData + @"\Autodesk\C3D 2026\enu\Data\Pay Item Data\United States\MyCompany\PayItems.csv";
        internal static string PayItemCatFile = ProgramData + @"\Autodesk\C3D 2026\enu\Data\Pay Item Data\United States\MyCompany\Categories.xml";
        internal static string MenuPath = BndlPath + @"\Menu\MyRibbon.cuix";
        internal static string MenuGroup = "MY-TOOLS-2026";
        /// <summary>
        /// RefTempDir must be declared before RefTemps, because the array elements are combined
        /// with it while the type initializes.
        /// </summary>
        internal static string RefTempDir = StndPath + @"\Templates\Template-ref";
        internal static string[] RefTemps = new string[]
        {
            Path.Combine(RefTempDir, "group-design.dwt"),
            Path.Combine(RefTempDir, "group-survey.dwt"),
            Path.Combine(RefTempDir, "group-plat.dwt"),
        };

        // user preferences for review
        internal static string[] UserVars = new string[]
        {
            "Navbardisplay",
            "Tooltips",
            "Rollovertips",
            "Rtdisplay",
            "Imagehlt",
            "Xdwgfadectl",
            "cursorsize",
            "Xloadctl",
            "Demandload",
            "Proxyshow",
            "Proxynotice",
            "Dblclkedit",
            "Shortcutmenu",
            "Osnapcoord",
            "Bparametercolor",
            "Bgripobjcolor",
            "Bptexthorizontal",
            "Bparameterfont",
            "Bdependencyhighlight",
            "Bactionbarmode",
            "Apbox",
            "Autosnap",
            "Osoptions",
            "Trackpath",
            "Aperture",
            "Pickbox",
            "Pickfirst",
            "Pickadd",
            "Pickstyle",
            "Pickauto",
            "Pickdrag",
            "Propobjlimit",
            "Selectioneffectcolor",
            "Ribbonselectmode",
            "Ribboncontextsellim",
            "Gripsize",
            "Griphover",
            "Gripcontour",
            "BGripObjColor",
            "Selectionpreview",
            "Previewfilter",
            "Selectionarea",
            "Windowareacolor",
            "Selectionareaopacity"
        };

        // Acad style font height subject to scaling in paper space
        internal static Dictionary<string, List<double>> StndTextStyles = new Dictionary<string, List<double>>
        {
            { "ArialBlack", new List<double> {.04, .05, .06, .07, .0875, .10, .175, .24, .5, .525 }},
            { "ArialNarrow", new List<double> {.04, .05, .06, .07, .0875, .10, .175 }},
            { "ArialNarrowBold", new List<double> {.04, .05, .06, .07, .0875, .10, .175}},
            { "ArialRegular", new List<double> {.04, .05, .06, .07, .0875, .10, .175 }},
            { "CalibriLight", new List<double> {.04, .05, .06, .07, .0875, .10, .175, .24, .5, .525}},
            { "CalibriRegular", new List<double> { .04, .05, .06, .07, .0875, .10, .175 }},
        };
        /// <summary>
        /// The names are kept in alphabetical order, and multi-word names keep their spaces, for
        /// example "Fond du Lac".
        /// </summary>
        internal static string[] Counties = new string[]
        {
            "Adams",
            "Ashland",
            "Barron",
            "Bayfield",
            "Brown",
            "Buffalo",
            "Burnett",
            "Calumet",
            "Chippewa",
            "Clark",
            "Columbia",
            "Crawford",
            "Dane",
            "Dodge",
            "Door",
            "Douglas",
            "Dunn",
            "Eau Claire",
            "Florence",
            "Fond du Lac",
            "Forest",
            "Grant",
            "Green",
            "Green Lake",
            "Iowa",
            "Iron",
            "Jackson",
            "Jefferson",
            "Juneau",
            "Kenosha",
            "Kewaunee",
            "La Crosse",
            "Lafayette",
            "Langlade",
            "Lincoln",
            "Manitowoc",
            "Marathon",
            "Marinette",
            "Marquette",
            "Menominee",
            "Milwaukee",
            "Monroe",
            "Oconto",
            "Oneida",
            "Outagamie",
            "Ozaukee",
            "Pepin",
            "Pierce",
            "Polk",
            "Portage",
            "Price",
            "Racine",
            "Richland",
            "Rock",
            "Rusk",
            "Saint Croix",
            "Sauk",
            "Sawyer",
            "Shawano",
            "Sheboygan",
            "Taylor",
            "Trempealeau",
            "Vernon",
            "Vilas",
            "Walworth",
            "Washburn",
            "Washington",
            "Waukesha",
            "Waupaca",
            "Waushara",
            "Winnebago",
            "Wood"
        };
    }  // end of Globals class


}  // end of MyCompany namespace
#pragma warning restore NETSDK1205
