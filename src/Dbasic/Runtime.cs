// The runtime that b4p.cs is compiled against: the name tables, event routing to subs, files and
// helpers that the program's code calls.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace Dbasic
{
    /// <summary>The program's controls and library objects by name; a missing name gives null.</summary>
    public class CHtControls : Hashtable
    {
    }

    public interface IEnhancedControl
    {
        void AddRunTimeEvent(string eventName, string subName);
    }

    public interface IStream
    {
        void Close();
    }

    public class CStreamRandom : FileStream, IStream
    {
        public CStreamRandom(string path, FileMode mode, FileAccess access) : base(path, mode, access)
        {
        }
    }

    /// <summary>Compares two values as numbers.</summary>
    public class CCompareNumbers : IComparer
    {
        public int Compare(object x, object y)
        {
            return Convert.ToDouble(x, b4p.cul).CompareTo(Convert.ToDouble(y, b4p.cul));
        }
    }

    /// <summary>Routes the events of library objects to the program's subs by name.</summary>
    public class CEnhancedObject
    {
        b4p program;
        /// <summary>Each library object and its name.</summary>
        public Hashtable htShemotAzamim = new Hashtable();

        public CEnhancedObject(b4p program)
        {
            this.program = program;
        }

        /// <summary>A control is returned as it is; a name is looked up among the module's controls.</summary>
        public object GetControlStringOrRef(string module, object nameOrControl)
        {
            if (!(nameOrControl is string)) return nameOrControl;
            return program.htControls["_" + Other.FixRuntimeControlName((string)nameOrControl, module).ToLower(b4p.cul)];
        }

        /// <summary>The handler of library events: sender is { object, event name }.</summary>
        public void MetapelEruim(object sender, EventArgs e)
        {
            object[] source = (object[])sender;
            string name = (string)htShemotAzamim[source[0]];
            if (name != null) RunSub(program, name + "_" + ((string)source[1]).ToLower(b4p.cul));
        }

        public void AddRunTimeEvent(object obj, string name, string eventName, string subName)
        {
            EventInfo info = obj.GetType().GetEvent(eventName);
            string module = name.Substring(2, name.IndexOf('_', 2) - 2);
            string sub = "_" + Other.FixRuntimeControlName(subName, module).ToLower(b4p.cul);
            info.AddEventHandler(obj, new EventHandler(delegate { RunSub(program, sub); }));
        }

        /// <summary>Runs the sub without arguments when the program has one of that name.</summary>
        internal static void RunSub(b4p program, string sub)
        {
            b4p.del0 run = program.htSubs[sub] as b4p.del0;
            if (run != null) run();
        }
    }

    public class Other
    {
        b4p program;

        public Other(b4p program)
        {
            this.program = program;
            program.numbersCompare = new CCompareNumbers();
            program.caseCompare = new Comparer(b4p.cul);
            program.caseNotCompare = new CaseInsensitiveComparer(b4p.cul);
        }

        /// <summary>"cmdOK" in module "openfolder" gives "_openfolder_cmdOK"; "Main.AfterSelect" gives "_Main_AfterSelect".</summary>
        public static string FixRuntimeControlName(string name, string module)
        {
            if (name.IndexOf('.') >= 0) return "_" + name.Replace('.', '_');
            return "_" + module + "_" + name;
        }

        /// <summary>The inverse of FixRuntimeControlName: "_main_txtworkpath" gives "main.txtworkpath".</summary>
        public static string UnfixModuleName(string name)
        {
            int split = name.IndexOf('_', 1);
            return name.Substring(1, split - 1) + "." + name.Substring(split + 1);
        }

        public string GetStringFromObject(object value)
        {
            return value == null ? "" : Convert.ToString(value, b4p.cul);
        }

        public string SubString(string text, int start, int length)
        {
            return text.Substring(start, length);
        }

        /// <summary>Adds the folder's matching files to the list kept under listName; returns how many.</summary>
        public int FileSearch(string listName, string folder, string pattern)
        {
            string[] files = Directory.GetFiles(folder, pattern);
            Array.Sort(files, StringComparer.Ordinal);
            ((ArrayList)program.htControls[listName]).AddRange(files);
            return files.Length;
        }

        /// <summary>Adds the folder's matching sub-folders, each as the folder as given and the name.</summary>
        public int DirSearch(string listName, string folder, string pattern)
        {
            string[] dirs = Directory.GetDirectories(folder, pattern);
            for (int i = 0; i < dirs.Length; i++) dirs[i] = folder + Path.GetFileName(dirs[i]);
            Array.Sort(dirs, StringComparer.Ordinal);
            ((ArrayList)program.htControls[listName]).AddRange(dirs);
            return dirs.Length;
        }

        /// <summary>The time or date in ticks.</summary>
        public long DateTimeParse(string text, string format)
        {
            return DateTime.ParseExact(text, format, b4p.cul).Ticks;
        }

        /// <summary>Starts a program without waiting for it.</summary>
        public void Shell(string file, string args)
        {
            Process.Start(new ProcessStartInfo(file, args)).Close();
        }

        public IComparer GetComparar(int type)
        {
            switch (type)
            {
                case 0: return program.numbersCompare;
                case 1: return program.caseCompare;
                default: return program.caseNotCompare;
            }
        }

        public Bitmap GetBitmapFromResource(string name)
        {
            return new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(name));
        }
    }
}
