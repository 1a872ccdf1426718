/*
 * Runs a catalog viewer for .sbg sequence files inside one class. The constructor builds the forms
 * and the routine table, sets constants, then loads registry settings, builds the runtime
 * controls, scans the work folder and fills a tree that can be grouped by title, category or
 * duration. Per-file data lives in the six-column var__main_sbg table. __main_alfiles is one
 * shared list reused for file search results, for sort keys and for the player search, so the
 * order of calls decides what it holds. Selecting a tree item renders an HTML page in the browser
 * control. Playback launches an external player and can first change suspend and backlight
 * registry values, saving them and restoring them afterwards or on the next start.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Dbasic;
using Dbasic.EnhancedControls;
using System.Collections;
using System.IO;
using System.Globalization;

namespace Dbasic {
    /// <summary>
    /// Holds every form, control, setting and routine of the program as instance members. Main
    /// creates one instance, and that instance lasts for the whole run.
    /// </summary>
    public class b4p {
        /// <summary>
        /// Exit paths and ShowError close this form when it is set. When it is null, the exit paths
        /// call CloseProgram instead.
        /// </summary>
        public CEnhancedForm mainForm;
        /// <summary>
        /// If this is set by the end of start-up, the constructor runs the message loop on it.
        /// CloseProgram sets it back to null.
        /// </summary>
        public CEnhancedForm shownForm;
        public Color transColor = Color.Violet; // rgb(238, 130, 238);
        public SolidBrush foreBrush = new SolidBrush(Color.Violet); //(238, 130, 238)
        /// <summary>
        /// Maps routine names to delegates of type del0 to del3, chosen by argument count, and is
        /// filled once in initialize. __openfolder_frmopenfolder_close looks up its callback here
        /// by name.
        /// </summary>
        public Hashtable htSubs = new Hashtable();
        /// <summary>
        /// These are the signatures for the routines in htSubs. Each registered routine returns a
        /// string and takes zero to three string arguments.
        /// </summary>
        public delegate string del0();
        public delegate string del1(string a);
        public delegate string del2(string a, string b);
        public delegate string del3(string a, string b, string c);
        /// <summary>
        /// Numbers kept in string variables are formatted and parsed with this fixed culture, with
        /// user overrides turned off. A value such as 1.5 therefore round-trips with a dot whatever
        /// the device's regional settings are.
        /// </summary>
        public static CultureInfo cul = new CultureInfo("en-US", false);
        public CEnhancedObject CEnhancedObject;
        /// <summary>
        /// Name-to-object table for forms, controls, lists and library objects. CloseProgram walks
        /// it to close, stop and dispose them. Keys added with Add must be unique, so objects
        /// created at run time are stored with the indexer instead.
        /// </summary>
        public CHtControls htControls = new CHtControls();
        /// <summary>
        /// Layout factors. Sizes are divided by fix and multiplied back again, so with the value 1
        /// used here that arithmetic leaves them unchanged.
        /// </summary>
        public static double scaleX = 1;
        public static double scaleY = 1;
        public static double fixX = 1;
        public static double fixY = 1;
        public static bool autoScale = false;
        public System.Collections.CaseInsensitiveComparer caseNotCompare;
        public System.Collections.Comparer caseCompare;
        public CCompareNumbers numbersCompare;
        /// <summary>
        /// Set once shutdown has begun. After that, ShowError returns at once without showing a
        /// message box.
        /// </summary>
        public bool quitFlag;
        private Other Other;
        private string[] localVars;
        /// <summary>
        /// Both formats are set in the constructor. __main_sbg2tree replaces timeFormat before it
        /// parses durations.
        /// </summary>
        public string dateFormat;
        public string timeFormat;
        public System.Text.ASCIIEncoding ae = new System.Text.ASCIIEncoding();
        public string sender = "";
        /// <summary>
        /// Directory of the running program, without its URI prefix. It is the base for
        /// Path.Combine calls and the fallback work folder.
        /// </summary>
        public string b4pdir;
        /// <summary>
        /// Holds "true" unless the program path began with the "file:\" prefix and the OS is not
        /// Windows CE.
        /// </summary>
        public static string cPPC;
        public System.Threading.Thread tdRunning;
        /// <summary>
        /// Holds the last exception that the retry in __main_sbgassoc swallowed.
        /// </summary>
        public Exception lastError;
        /// <summary>
        /// Open file streams by name. Readers open under "_main_f1" with Add, which throws if the
        /// key is still present, so each path that opens it also closes and removes it, including
        /// the catch in __main_sbg2tree.
        /// </summary>
        public Hashtable htStreams = new Hashtable();
        /// <summary>
        /// One generator serves the whole run, so repeated Play Random clicks draw from a single
        /// sequence.
        /// </summary>
        private Random rnd = new Random();

        /// <summary>
        /// Runs start-up in a fixed order. The helper objects come first because initialize and
        /// later routines use Other and CEnhancedObject. Next, initialize builds controls and the
        /// routine table, _globals fills constants such as the settings key path, and
        /// __main_app_start uses both. Any exception that escapes is shown once, and the program
        /// ends without a message loop.
        /// </summary>
        public b4p(string[] args) {
            try {
                this.CEnhancedObject = new CEnhancedObject(this);
                this.Other = new Other(this);
                dateFormat = "MM/dd/yyyy";
                timeFormat = "HH:mm";
                tdRunning = System.Threading.Thread.CurrentThread;
                // CodeBase is a URI, so the directory string still starts with a "file:" prefix,
                // which is stripped below to get a plain path.
                b4pdir = Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);
                // Defaults to a device build. Only the "file:\" branch can switch this to "false".
                cPPC = "true";
                // A "file:\" prefix drops six characters and a bare "file:" prefix drops five,
                // leaving the path that follows.
                if (b4pdir.StartsWith("file:\\")) {
                    b4pdir = b4pdir.Remove(0, 6);
                    if (System.Environment.OSVersion.Platform != PlatformID.WinCE) cPPC = "false";
                }
                else if (b4pdir.StartsWith("file:")) b4pdir = b4pdir.Remove(0, 5);
                var__main_args = args;
                autoScale = true;
                // initialize must come before _globals and __main_app_start because they use the
                // controls and lists it creates.
                this.initialize();
				this._globals();
                __main_app_start();  
				// Application.Run blocks until that form closes. If no form was flagged as shown,
				// the constructor returns and the program ends.
				if (this.shownForm != null) Application.Run((Form)this.shownForm); 
            }
            catch (Exception ex) {
				MessageBox.Show("Error loading program.\n" + ex.Message, "DorriMex", MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Retry marker for __main_sbgassoc. Its catch sets it to the failing case number, and the
        /// re-entered call sees it and clears it.
        /// </summary>
        int err__main_sbgassoc;
        /// <summary>
        /// Full path of the player executable found by __main_updatesbagen, or empty when none was
        /// found. Empty keeps the play menus and the association box off.
        /// </summary>
        string var__main_ssbagene = "";
        /// <summary>
        /// The character set that __str_sclean rebuilds on each call, from its argument or from
        /// codes 0 to 32.
        /// </summary>
        object var__str_cwhites;
        string var__main_sver = "";
        /// <summary>
        /// Per-file table with one row per .sbg file and six columns: 0 file path, 1 cover bitmap
        /// path, 2 title, 3 category, 4 duration text, 5 description. Rows keep the order of the
        /// file search. The sort order lives only in the keys of __main_alfiles, whose last field
        /// is the row index.
        /// </summary>
        object var__main_sbg;
        /// <summary>
        /// Holds "1" when the option is on, else "0". __main_loadsettings loads and clamps it, and
        /// the check-box handler changes it.
        /// </summary>
        string var__main_lnosleep = "";
        /// <summary>
        /// Saved tree height in unscaled units, which __main_init_gui uses as the tree's initial
        /// height.
        /// </summary>
        string var__main_lheight = "";
        /// <summary>
        /// Registry path of the program's own settings key, set in _globals. The key also holds the
        /// IsPlaying flag and the power values saved before playback.
        /// </summary>
        string var__main_ssf = "";
        /// <summary>
        /// Sort mode: "0" title, "1" category, "2" duration. Modes "1" and "2" group the tree under
        /// parent nodes.
        /// </summary>
        string var__main_lsort = "";
        /// <summary>
        /// Holds "1" when backlight dimming during playback is on, else "0".
        /// </summary>
        string var__main_ldim = "";
        string var__main_slight = "";
        /// <summary>
        /// Index of the tab to select at start, clamped to 0..2 on load.
        /// </summary>
        string var__main_ltab = "";
        /// <summary>
        /// Registry path of the suspend timeout values changed during playback.
        /// </summary>
        string var__main_spower = "";
        /// <summary>
        /// Row index into var__main_sbg of the item last selected in the tree, kept as a string.
        /// The play commands pass it to __main_sbgplay.
        /// </summary>
        string var__main_lcur = "";
        /// <summary>
        /// Prefix added in front of every path built from folder-tree nodes, set to "\" in
        /// __openfolder_initialize.
        /// </summary>
        string var__openfolder_root = "";
        /// <summary>
        /// Cancel sets this to "1" just before the folder form closes, so the close handler skips
        /// the callback.
        /// </summary>
        string var__openfolder_lcancclicked = "";
        /// <summary>
        /// Scratch array shared by several routines for split results. Callers reset it to an empty
        /// array when done.
        /// </summary>
        object var__main_sfields;
        /// <summary>
        /// Name of the one-argument routine that receives the chosen folder path when the folder
        /// form closes.
        /// </summary>
        string var__openfolder_returnto = "";
        /// <summary>
        /// Buffer for the bytes of the file being read. It is replaced by an empty array after use
        /// so the file contents are not kept.
        /// </summary>
        object var__main_fbytes;
        /// <summary>
        /// The three characters trimmed from the start of each '#' line in __main_sbg2tree. It is
        /// filled in __main_app_start.
        /// </summary>
        object var__main_cbads;
        /// <summary>
        /// Stays "true" until __openfolder_initialize has built the folder form's contents once.
        /// </summary>
        string var__openfolder_needtoinitialize = "";
        /// <summary>
        /// Path built by walking up from the selected folder node. It is reset in __openfolder_show
        /// because the close handler appends to it.
        /// </summary>
        string var__openfolder_spath = "";
        /// <summary>
        /// Current work folder, searched for .sbg files and searched first for the player. After
        /// __main_updatework it is an existing directory or b4pdir.
        /// </summary>
        string var__main_swork = "";
        string[] var__main_args;
        /// <summary>
        /// Entry point. All the work, including the message loop, runs inside the constructor.
        /// </summary>
        private static void Main(string[] args) {
            new b4p(args);  
        }
        /// <summary>
        /// Attaches a routine to a control's event by name. Enhanced controls handle this
        /// themselves; any other object is routed through CEnhancedObject with its name.
        /// </summary>
        private void AddRuntimeEvent(string name, string eventName, string subName) {
             if (htControls[name] is IEnhancedControl) ((IEnhancedControl)htControls[name]).AddRunTimeEvent(eventName, subName);
             else CEnhancedObject.AddRunTimeEvent(htControls[name], name, eventName, subName);
        }
        /// <summary>
        /// Compares two value strings, treating "" and "0" as equal in either direction, because an
        /// unset variable is "" and stands for zero. Any other pair must match exactly, so "0" and
        /// "0.0" differ.
        /// </summary>
        public bool CompareEqual(string lSide, string rSide) {
			  if ((lSide == "" && rSide == "0") || (lSide == "0" && rSide == "")) return true;
			  return lSide == rSide;
        }
        /// <summary>
        /// One-sided form: true for ("", "0") but false for ("0", ""). Most tests here put the
        /// variable on the left and the literal on the right, so an empty variable passes a test
        /// for "0".
        /// </summary>
        public bool LCompareEqual(string lSide, string rSide) {
			   if (lSide == "" && rSide == "0") return true;
			   return lSide == rSide;
        }
        /// <summary>
        /// Mirror of LCompareEqual: an empty right side equals "0" on the left.
        /// </summary>
        public bool RCompareEqual(string lSide, string rSide) {
			   if (lSide == "0" && rSide == "") return true;
			   return lSide == rSide;
        }
        /// <summary>
        /// Reports an exception from a routine and asks whether to continue. Enabled timers are
        /// paused while the box is open so they cannot fire into the failing state. Returns true
        /// when the program is quitting, either already or because the user chose No, and false
        /// otherwise. The routines here ignore the value and return "" either way.
        /// </summary>
        public bool ShowError(Exception ex, string subName) {
            // Resets the cursor so a wait cursor set by the failing routine does not stay over the
            // message box.
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            if (quitFlag) return true;
            ArrayList al = new ArrayList();
            object obj;
            // Collects only the timers this call turns off, so timers that were already stopped
            // are not restarted afterwards.
            foreach (DictionaryEntry de in htControls) {
                obj = de.Value;
                if (obj is Timer && ((Timer)obj).Enabled) {
                    ((Timer)obj).Enabled = false;
                    al.Add(obj);
                }
            }
            // Choosing No sets quitFlag before closing the main form, so errors raised during
            // shutdown are not shown again.
            if (MessageBox.Show("An error occurred on sub " + subName + ".\r\n\r\n" + ex.Message + "\r\nContinue?", "DorriMex", System.Windows.Forms.MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.No) {
                quitFlag = true;
                if (this.mainForm != null) this.mainForm.Close();
                return true;
            }
            // Restarts the timers paused above because the user chose to continue.
            foreach (Timer timer in al) {
                timer.Enabled = true;
            }
            return false;
        }
        /// <summary>
        /// Tears down the run: streams are closed, other forms closed, timers stopped and
        /// disposable objects disposed, then the tables are emptied. The main form is skipped by
        /// the form loop. The exit paths here call this only when mainForm is null and otherwise
        /// close mainForm.
        /// </summary>
        public void CloseProgram() {
            quitFlag = true;
            shownForm = null;
            // Empties CEnhancedObject's object-to-name map so it drops its references along with
            // htControls.
            if (CEnhancedObject.htShemotAzamim != null) CEnhancedObject.htShemotAzamim.Clear();

            // Close any files that might still be open:
            foreach (DictionaryEntry de in htStreams) {
                ((IStream)de.Value).Close();
            }
            // Clearing after the loop avoids changing the table while it is being enumerated.
            htStreams.Clear();

            // close all forms, stop timers and dispose the rest:
            object obj;
            foreach (DictionaryEntry de in htControls) {
                obj = de.Value;
                // A failure in one Dispose is swallowed by the empty catch so the rest of the
                // table is still processed.
                if (obj is CEnhancedForm && obj != (object)mainForm) ((CEnhancedForm)obj).Close();
                else if (obj is Timer) ((Timer)obj).Enabled = false;
                try {
                    if (obj != null && obj is IDisposable) ((IDisposable)obj).Dispose();
                }
                catch { }
            }

            // get rid of the reference:
            htControls.Clear();

            GC.Collect();
			Cursor.Current = System.Windows.Forms.Cursors.Default; // restore cursor
        }
        /// <summary>
        /// Gives module-level variables their start values after initialize and before
        /// __main_app_start. The registry paths built here, with backslash separators, are read by
        /// the settings and playback routines, so they must exist before __main_loadsettings runs.
        /// </summary>
        private string _globals()  {
            // Empty arrays are set instead of null so that GetLength and casts on these variables
            // work before their first real fill.
            var__str_cwhites = new char[0];
            var__main_sver = "v1.03" + Environment.NewLine + "by Lord Pelveren, Team DorriMex PDA";
            // Zero rows but six columns, matching the layout that __main_sbg2tree fills.
            var__main_sbg = new String[0,6];
            var__main_ssf = "Software" + Convert.ToChar(92) + "DorriMex" + Convert.ToChar(92) + "Catalog";
            var__main_spower = "System" + Convert.ToChar(92) + "CurrentControlSet" + Convert.ToChar(92) + "Control" + Convert.ToChar(92) + "Power" + Convert.ToChar(92) + "Timeouts";
            var__main_slight = "ControlPanel" + Convert.ToChar(92) + "Backlight";
            var__main_sfields = new String[0];
            var__main_fbytes = new byte[0];
            var__main_cbads = new char[0];
            // Makes the first __openfolder_show build the folder tree.
            var__openfolder_needtoinitialize = "true";
            return "";
        }
        /// <summary>
        /// Wraps text in a span of class "cat", which the style in __main_shtmlheader shows smaller
        /// and italic. The text is HTML-encoded first, so angle brackets in titles or status text
        /// display literally.
        /// </summary>
        private string __main_shtmlccat(string var__main_sstr)  {
            string var__main_sres = "";
            try  {
                 var__main_sres = "<span class=" + '"' + "cat" + '"' + ">" + __main_shtmlenc(var__main_sstr) + "</span>";
                 return var__main_sres;
            }
            catch(Exception ex) {
                ShowError(ex, "__main_shtmlccat");
                return "";
            }
        }
        /// <summary>
        /// Replaces "&amp;" first so the entities made by the later replacements are not encoded
        /// twice; for example, "a&lt;b&amp;c" becomes "a&amp;lt;b&amp;amp;c". A null input gives an
        /// empty string.
        /// </summary>
        private string __main_shtmlenc(string var__main_sstr)  {
            if (var__main_sstr == null) return "";
            return var__main_sstr.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }
        /// <summary>
        /// Strips the characters of a set from a string. The set is schars, or every character with
        /// code 0 to 32 when schars is empty. Two scans find lstrstart, the first index from the
        /// left whose character is not in the set, and lstrrev, the first such index from the
        /// right. lmethod then picks the action: "1" trims the left, "2" the right, "3" removes set
        /// characters everywhere, and anything else trims both ends.
        /// </summary>
        private string __str_sclean(string var__str_sstring, string var__str_schars, string var__str_lmethod, string var__str_bcaseinsensitive)  {
            string var__str_slen;
            string var__str_sch;
            string var__str_slench;
            string var__str_i;
            string var__str_j;
            string var__str_k;
            string var__str_lstrstart;
            string var__str_lstrrev;
            string var__str_lmethodcase;
            bool nextCase;
            double step__str_j;
            double final__str_j;
            double var__str_joriginal__str_j;
            double final__str_k;
            double var__str_koriginal__str_k;
            // Loop counters are kept both as strings and as double shadows. The double drives the
            // loop, and the string is rebuilt from it each step, because the indexing code parses
            // the string.
            try {
                var__str_slen = var__str_sstring.Length.ToString(cul);

                // An empty input returns at once, because the scans below index into the string.
                if (LCompareEqual(var__str_slen, "0"))  return "";

                var__str_i = var__str_schars.Length.ToString(cul);
                // With no characters given, the set becomes the 33 characters with codes 0 through
                // 32.
                if (LCompareEqual(var__str_i, "0"))  {
                    var__str_cwhites = new char[33];
                    var__str_j = "0";
                    final__str_j = 32;
                    var__str_joriginal__str_j = double.Parse(var__str_j, cul);
                    while (var__str_joriginal__str_j <= final__str_j) {
                        ((char[])var__str_cwhites)[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))] = ((char)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))).ToString(cul)[0];
                        var__str_joriginal__str_j += 1;
                        var__str_j = var__str_joriginal__str_j.ToString(cul);
                    }

                }
                else  {
                    // With characters given, the set holds one entry per character of schars,
                    // duplicates included.
                    var__str_cwhites = new char[(int)(var__str_i == "" ? 0 : double.Parse(var__str_i, cul))];
                    var__str_j = "0";
                    final__str_j = (var__str_i == "" ? 0 : double.Parse(var__str_i, cul)) - 1;
                    var__str_joriginal__str_j = double.Parse(var__str_j, cul);
                    while (var__str_joriginal__str_j <= final__str_j) {
                        ((char[])var__str_cwhites)[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))] = var__str_schars[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))].ToString(cul)[0];
                        var__str_joriginal__str_j += 1;
                        var__str_j = var__str_joriginal__str_j.ToString(cul);
                    }

                }

                // slench is the last index into the set, so the inner loops run k from 0 to slench
                // inclusive.
                var__str_slench = (((Array)var__str_cwhites).GetLength(0) - 1).ToString(cul);
                // Only "1" turns on case-insensitive removal. Any other value, including "", is
                // stored as "0".
                if (LCompareEqual(var__str_bcaseinsensitive, "1"))  {
                    var__str_bcaseinsensitive = "1";
                }
                else  {
                    var__str_bcaseinsensitive = "0";
                }

                // Left scan: for each character, k runs over the set and breaks on a match. If k
                // reaches slench + 1 with a nonzero compare, no member matched, so j is the first
                // character to keep. If every character is in the set, j ends at slen. The compare
                // ignores case whatever the flag says.
                var__str_j = "0";
                final__str_j = (var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - 1;
                var__str_joriginal__str_j = double.Parse(var__str_j, cul);
                while (var__str_joriginal__str_j <= final__str_j) {
                    var__str_sch = var__str_sstring[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))].ToString(cul);
                    var__str_k = "0";
                    final__str_k = var__str_slench == "" ? 0 : double.Parse(var__str_slench, cul);
                    var__str_koriginal__str_k = double.Parse(var__str_k, cul);
                    while (var__str_koriginal__str_k <= final__str_k) {
                        var__str_i = string.Compare(((char[])var__str_cwhites)[(int)(var__str_k == "" ? 0 : double.Parse(var__str_k, cul))].ToString(cul), var__str_sch, true, cul).ToString(cul);
                        if (LCompareEqual(var__str_i, "0"))  break;
                        var__str_koriginal__str_k += 1;
                        var__str_k = var__str_koriginal__str_k.ToString(cul);
                    }

                    if (CompareEqual(var__str_k, ((var__str_slench == "" ? 0 : double.Parse(var__str_slench, cul)) + 1).ToString(cul)) && (!LCompareEqual(var__str_i, "0")))  break;
                    var__str_joriginal__str_j += 1;
                    var__str_j = var__str_joriginal__str_j.ToString(cul);
                }

                // Example: for "  +01:00 " with set "+- ", the left scan stops at index 3, the
                // '0'.
                var__str_lstrstart = var__str_j;
                // The right scan runs the same test from the last index down to 0. If every
                // character is in the set, j ends at -1, so method "2" keeps rev + 1 = 0
                // characters.
                var__str_j = ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - 1).ToString(cul);
                step__str_j = -1;
                final__str_j = 0;
                var__str_joriginal__str_j = double.Parse(var__str_j, cul);
                // The step is fixed at -1 here, so the test used is j >= 0.
                while (step__str_j > 0 ? var__str_joriginal__str_j <= final__str_j : var__str_joriginal__str_j >= final__str_j) {
                    var__str_sch = var__str_sstring[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))].ToString(cul);
                    var__str_k = "0";
                    final__str_k = var__str_slench == "" ? 0 : double.Parse(var__str_slench, cul);
                    var__str_koriginal__str_k = double.Parse(var__str_k, cul);
                    while (var__str_koriginal__str_k <= final__str_k) {
                        var__str_i = string.Compare(((char[])var__str_cwhites)[(int)(var__str_k == "" ? 0 : double.Parse(var__str_k, cul))].ToString(cul), var__str_sch, true, cul).ToString(cul);
                        if (LCompareEqual(var__str_i, "0"))  break;
                        var__str_koriginal__str_k += 1;
                        var__str_k = var__str_koriginal__str_k.ToString(cul);
                    }

                    if (CompareEqual(var__str_k, ((var__str_slench == "" ? 0 : double.Parse(var__str_slench, cul)) + 1).ToString(cul)) && (!LCompareEqual(var__str_i, "0")))  break;
                    var__str_joriginal__str_j += step__str_j;
                    var__str_j = var__str_joriginal__str_j.ToString(cul);
                }

                // For "  +01:00 " the right scan stops at index 7, the last '0'.
                var__str_lstrrev = var__str_j;
                nextCase = false;
                var__str_lmethodcase = var__str_lmethod;
                // The while(true) with nextCase acts as a multi-way choice: the first matching
                // branch runs once and the loop breaks. An empty method becomes "0" and goes round
                // again into the both-ends branch.
                while (true) {
                    if (var__str_lmethodcase == "1")  {
                        // Method "1" keeps the last slen - lstrstart characters; for example, slen
                        // 9 and start 3 keep 6.
                        var__str_sstring = __str_sright(var__str_sstring, ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - (var__str_lstrstart == "" ? 0 : double.Parse(var__str_lstrstart, cul))).ToString(cul));
                        nextCase = true;
                    }
                    else if (var__str_lmethodcase == "2")  {
                        // Method "2" keeps the first rev + 1 characters.
                        var__str_sstring = __str_sleft(var__str_sstring, ((var__str_lstrrev == "" ? 0 : double.Parse(var__str_lstrrev, cul)) + 1).ToString(cul));
                        nextCase = true;
                    }
                    else if (var__str_lmethodcase == "3")  {
                        // Method "3" replaces every occurrence, not just those at the edges. In
                        // case-insensitive mode both the lower- and upper-case form of each set
                        // character are removed.
                        if (LCompareEqual(var__str_bcaseinsensitive, "1"))  {
                            var__str_j = "0";
                            final__str_j = var__str_slench == "" ? 0 : double.Parse(var__str_slench, cul);
                            var__str_joriginal__str_j = double.Parse(var__str_j, cul);
                            while (var__str_joriginal__str_j <= final__str_j) {
                                var__str_sstring = var__str_sstring.Replace(((char[])var__str_cwhites)[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))].ToString(cul).ToLower(cul), "");
                                var__str_sstring = var__str_sstring.Replace(((char[])var__str_cwhites)[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))].ToString(cul).ToUpper(cul), "");
                                var__str_joriginal__str_j += 1;
                                var__str_j = var__str_joriginal__str_j.ToString(cul);
                            }

                        }
                        else  {
                            var__str_j = "0";
                            final__str_j = var__str_slench == "" ? 0 : double.Parse(var__str_slench, cul);
                            var__str_joriginal__str_j = double.Parse(var__str_j, cul);
                            while (var__str_joriginal__str_j <= final__str_j) {
                                var__str_sstring = var__str_sstring.Replace(((char[])var__str_cwhites)[(int)(var__str_j == "" ? 0 : double.Parse(var__str_j, cul))].ToString(cul), "");
                                var__str_joriginal__str_j += 1;
                                var__str_j = var__str_joriginal__str_j.ToString(cul);
                            }

                        }

                        nextCase = true;
                    }
                    else  {
                        if (var__str_lmethodcase == "")  {
                            var__str_lmethodcase = "0";
                            continue;
                        }

                        // Both ends: the right side is cut first, and slen is measured again
                        // because sright works on the shortened string. "  +01:00 " becomes "
                        // +01:00" (8 characters) and then its last 8 - 3 = 5 characters, "01:00".
                        var__str_sstring = __str_sleft(var__str_sstring, ((var__str_lstrrev == "" ? 0 : double.Parse(var__str_lstrrev, cul)) + 1).ToString(cul));
                        var__str_slen = var__str_sstring.Length.ToString(cul);
                        var__str_sstring = __str_sright(var__str_sstring, ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - (var__str_lstrstart == "" ? 0 : double.Parse(var__str_lstrstart, cul))).ToString(cul));
                        nextCase = true;
                    }

                    // Any branch sets nextCase, so the loop ends after one pass unless the method
                    // was "".
                    if (nextCase || !(var__str_lmethodcase == "")) break;
                    var__str_lmethodcase = "0";
                }

                return var__str_sstring;
            }
            catch(Exception ex) {
                ShowError(ex, "__str_sclean");
                return "";
            }
        }
        /// <summary>
        /// Wraps text in a span of class "tit", which the header style shows bold, larger and
        /// coloured. The text is HTML-encoded first.
        /// </summary>
        private string __main_shtmlctit(string var__main_sstr)  {
            string var__main_sres = "";
            try  {
                 var__main_sres = "<span class=" + '"' + "tit" + '"' + ">" + __main_shtmlenc(var__main_sstr) + "</span>";
                 return var__main_sres;
            }
            catch(Exception ex) {
                ShowError(ex, "__main_shtmlctit");
                return "";
            }
        }
        /// <summary>
        /// Start-up after initialize and _globals. Settings load first because __main_init_gui
        /// sizes and checks controls from them. If the settings key still has IsPlaying = 1, an
        /// earlier Play and Exit left power settings changed, so the flag is cleared and the saved
        /// values are written back under the current options. Then the form is shown, the string
        /// builder and trim characters are prepared, and __main_sbg2tree fills the tree last
        /// because it needs both.
        /// </summary>
        private string __main_app_start()  {
            string var__main_sval;
            try  {
                __main_loadsettings();
                __main_init_gui();

                // Each registry routine sets the root before its calls, because the single
                // __main_reg object is shared and other routines switch it to other roots.
                __main_reg.RootKey(2147483649U);
                // Creating the key before reading it makes the read succeed on a first run, when
                // the key does not exist yet.
                __main_reg.CreateSubKey("", var__main_ssf);
                var__main_sval = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "IsPlaying"));

                // The restore runs only for options that are on now. With an option turned off
                // since the last run, its saved values stay where they are.
                if (LCompareEqual(var__main_sval, "1"))  {
                    __main_reg.SetDWordValue(var__main_ssf, "IsPlaying", 0);

                    if (LCompareEqual(var__main_lnosleep, "1"))
                        __main_restorenosleep();

                    if (LCompareEqual(var__main_ldim, "1"))
                        __main_restoredim();

                }

                // Showing the form before the long file scan lets the status text in the browser
                // appear while the scan runs.
                __main_frmmain.show();
                // Before a library object is replaced, the old one is removed from
                // CEnhancedObject.htShemotAzamim, which maps objects back to their names. The new
                // object is then stored under the same name in htControls and mapped again. The
                // same three steps recur for every object created at run time.
                if (htControls["__main_sb"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_sb"]);

                }

                __main_sb = new StringsEx.StringBuilder(0);
                htControls["__main_sb"] = __main_sb;
                CEnhancedObject.htShemotAzamim[__main_sb] = "__main_sb";
                // These three characters are trimmed from the start of each comment line when
                // descriptions are collected.
                var__main_cbads = new char[3];
                ((char[])var__main_cbads)[0] = Convert.ToChar(9).ToString(cul)[0];
                ((char[])var__main_cbads)[1] = Convert.ToChar(32).ToString(cul)[0];
                ((char[])var__main_cbads)[2] = Convert.ToChar(35).ToString(cul)[0];
                // The scan must follow the builder and character setup above, since it appends to
                // __main_sb and trims with var__main_cbads.
                __main_sbg2tree();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_app_start");
                return "";
            }
        }
        /// <summary>
        /// Returns the last llength characters. A negative length counts from the end:
        /// sright("abcdef", "-2") keeps 6 - 2 = 4 characters, "cdef". The length is then clamped to
        /// 0..length, so an oversized request returns the whole string and an empty input returns
        /// "".
        /// </summary>
        private string __str_sright(string var__str_sstring, string var__str_llength)  {
            string var__str_slen;
            try  {

                var__str_slen = var__str_sstring.Length.ToString(cul);
                if (LCompareEqual(var__str_slen, "0"))
                    return "";

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) < 0)
                    var__str_llength = ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) + (var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul))).ToString(cul);

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) > (var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)))
                    var__str_llength = var__str_slen;

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) < 0)
                    var__str_llength = "0";

                // The start index is length minus count; for "abcdef" and 4 that is 2.
                return this.Other.SubString(var__str_sstring, (int)((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - (var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul))), (int)(var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)));
            }
            catch(Exception ex) {
                ShowError(ex, "__str_sright");
                return "";
            }
        }
        /// <summary>
        /// Finds ssearch in sstring and returns its index as a string, or "-1". A start of 0 or
        /// more searches forward from that index. A negative start searches from the end: both
        /// strings are reversed, the search begins at |start| - 1 in the reversed text, and a hit
        /// at p maps back to len - p - searchlen. For example, "abcabc" and "bc" with start "-1"
        /// become "cbacba" and "cb", the search finds 0, and the result is 6 - 0 - 2 = 4.
        /// </summary>
        private string __str_lpos(string var__str_sstring, string var__str_ssearch, string var__str_lstart, string var__str_bcaseinsensitive)  {
            string var__str_slen;
            string var__str_lpos;
            string var__str_schlen;
            try  {
                var__str_slen = var__str_sstring.Length.ToString(cul);
                var__str_schlen = var__str_ssearch.Length.ToString(cul);
                // Returns "-1" without searching when either string is empty or |start| is at
                // least the length.
                if (LCompareEqual(var__str_slen, "0") || LCompareEqual(var__str_schlen, "0") || System.Math.Abs(var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)) >= (var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul))) return (-1).ToString(cul);

                // Case-insensitive search lowers both strings, so the index refers to the same
                // positions in the original.
                if (LCompareEqual(var__str_bcaseinsensitive, "1")) {
                    var__str_sstring = var__str_sstring.ToLower(cul);
                    var__str_ssearch = var__str_ssearch.ToLower(cul);
                }

                if ((var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)) < 0) {
                    var__str_lpos = (System.Math.Abs(var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)) - 1).ToString(cul);
                    var__str_sstring = __str_sreverse(var__str_sstring);
                    var__str_ssearch = __str_sreverse(var__str_ssearch);
                }
                else {
                    var__str_lpos = var__str_lstart;
                }

                var__str_lpos = var__str_sstring.IndexOf(var__str_ssearch, (int)(var__str_lpos == "" ? 0 : double.Parse(var__str_lpos, cul))).ToString(cul);
                // A miss is returned as is, since mapping -1 back from reversed coordinates would
                // give a false position.
                if (LCompareEqual(var__str_lpos, (-1).ToString(cul))) return var__str_lpos;

                if ((var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)) < 0) 
                    var__str_lpos = ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - (var__str_lpos == "" ? 0 : double.Parse(var__str_lpos, cul)) - (var__str_schlen == "" ? 0 : double.Parse(var__str_schlen, cul))).ToString(cul);

                return var__str_lpos;
            }
            catch(Exception ex) {
                ShowError(ex, "__str_lpos");
                return "";
            }
        }
        /// <summary>
        /// Index 2 is the third page added in __main_init_gui, the one holding the about text.
        /// </summary>
        private string __main_mnuhelpabout_click()  {
            try  {
                this.__main_tbsmain.SelectedIndex = 2;
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnuhelpabout_click");
                return "";
            }
        }
        /// <summary>
        /// Makes the three sort items behave as a radio group, stores mode "1" and rebuilds the
        /// tree. The mode reaches the registry only when settings are saved as the main form
        /// closes.
        /// </summary>
        private string __main_mnufilesortcategory_click()  {
            try  {
                __main_mnufilesortcategory.Checked = Convert.ToBoolean("true".ToLower(cul));
                __main_mnufilesortduration.Checked = Convert.ToBoolean("false".ToLower(cul));
                __main_mnufilesortname.Checked = Convert.ToBoolean("false".ToLower(cul));
                var__main_lsort = "1";

                __main_updatetree();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufilesortcategory_click");
                return "";
            }
        }
        /// <summary>
        /// Plays row lwhich of var__main_sbg with the player found earlier. With the options on,
        /// the current suspend and backlight values are copied into the settings key and then
        /// changed, and IsPlaying = 1 marks that they need restoring. bwait "0" starts the player
        /// and closes the program at once, leaving the flag for __main_app_start on the next start.
        /// Any other value waits for the player to exit, then clears the flag and restores the
        /// values here.
        /// </summary>
        private string __main_sbgplay(string var__main_lwhich, string var__main_bwait)  {
            try  {

                if (LCompareEqual(var__main_lnosleep, "1"))  {
                    // Saving must come before the overwrite below, or the stored copy would hold
                    // the playback values.
                    __main_savenosleep();
                    // The suspend timeouts sit under a different root from the settings key, so
                    // the root is switched before writing them.
                    __main_reg.RootKey(2147483650U);
                    __main_reg.CreateSubKey("", var__main_spower);
                    __main_reg.SetDWordValue(var__main_spower, "ACSuspendTimeout", 0);
                    __main_reg.SetDWordValue(var__main_spower, "BattSuspendTimeout", 0);
                }

                // Copies the current backlight values into the settings key before changing them.
                if (LCompareEqual(var__main_ldim, "1"))  {
                    __main_savedim();
                    __main_reg.RootKey(2147483649U);
                    __main_reg.CreateSubKey("", var__main_slight);
                    // Writes the backlight values used during playback. __main_restoredim writes
                    // back the three values that __main_savedim stored.
                    __main_reg.SetDWordValue(var__main_slight, "LightDetectOn", 0);
                    __main_reg.SetDWordValue(var__main_slight, "ACTimeout", 1);
                    __main_reg.SetDWordValue(var__main_slight, "BatteryTimeout", 1);
                    __main_reg.SetDWordValue(var__main_slight, "ACBacklightOnTap", 1);
                    __main_reg.SetDWordValue(var__main_slight, "BacklightOnTap", 1);
                }

                // The flag is written after the changes above, so a crash during playback still
                // leaves the marker that triggers the restore on the next start.
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_ssf);
                __main_reg.SetDWordValue(var__main_ssf, "IsPlaying", 1);

                if (LCompareEqual(var__main_bwait, "0")) {
                    // The file path from column 0 is passed quoted after -SE so a path with spaces
                    // stays one argument. The row string is parsed like other numbers, so an empty
                    // index selects row 0.
                    this.Other.Shell(var__main_ssbagene, "-SE " + '"' + ((string[,])var__main_sbg)[(int)(var__main_lwhich == "" ? 0 : double.Parse(var__main_lwhich, cul)), 0] + '"');
                    // The flag and the changed values are left in place on purpose. The next start
                    // sees IsPlaying = 1 and restores them.
                    if (this.mainForm != null) 
						this.mainForm.Close(); 
                    else CloseProgram();
                    return "";
                }

                // Blocks the UI thread until the player process exits.
                __main_shellandwait(var__main_ssbagene, "-SE " + '"' + ((string[,])var__main_sbg)[(int)(var__main_lwhich == "" ? 0 : double.Parse(var__main_lwhich, cul)), 0] + '"');
                // The root set before the flag write is still in effect, since __main_shellandwait
                // does not touch the registry object.
                __main_reg.SetDWordValue(var__main_ssf, "IsPlaying", 0);

                if (LCompareEqual(var__main_lnosleep, "1"))
                    __main_restorenosleep();

                if (LCompareEqual(var__main_ldim, "1"))
                    __main_restoredim();

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_sbgplay");
                return "";
            }
        }
        /// <summary>
        /// The flag is set before closing so __openfolder_frmopenfolder_close sees it and skips the
        /// callback.
        /// </summary>
        private string __openfolder_cmdcancel_click()  {
            try  {
                this.var__openfolder_lcancclicked = "1";
                __openfolder_frmopenfolder.close();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__openfolder_cmdcancel_click");
                return "";
            }
        }
        /// <summary>
        /// Closing without the cancel flag makes the close handler pass the selected path to the
        /// stored callback.
        /// </summary>
        private string __openfolder_cmdok_click()  {
            try  {
                __openfolder_frmopenfolder.close();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__openfolder_cmdok_click");
                return "";
            }
        }
        /// <summary>
        /// Loads the subfolders of a folder node the first time it is clicked with the mouse. A
        /// node that already has children is left alone, so each folder is listed once. The path is
        /// built by walking the parents and prefixing each node's text and a backslash: B under A
        /// gives "A\B\", and with root "\" the search runs on "\A\B\". New entries go under node1,
        /// which points at the clicked node.
        /// </summary>
        private string __openfolder_tvwfolders_afterselect()  {
            // This local shadows the field of the same name, so the walk starts empty each time
            // and leaves the field that the close handler uses untouched.
            string var__openfolder_spath = "";
            try  {
                // Selections made by code or keyboard are ignored, so populating the tree cannot
                // trigger more searches.
                if (this.__openfolder_tvwfolders.Action != "bymouse") return "";

                this.__openfolder_node2.Value = this.__openfolder_tvwfolders.SelectedNode;
                this.__openfolder_node1.Value = this.__openfolder_tvwfolders.SelectedNode;
                // A child count of zero means the folder has not been expanded yet.
                if (__openfolder_node2.Count.ToString(cul) == "0")  {
                    // The walk stops when Parent yields null above the top-level node.
                    while (!Object.ReferenceEquals(__openfolder_node2.Value, null)) {
                        var__openfolder_spath = __openfolder_node2.Text + Convert.ToChar(92) + var__openfolder_spath;
                        __openfolder_node2.Value = __openfolder_node2.Parent;
                    }

                    // The "node1" argument makes __openfolder_findfolders add the entries under
                    // the node just clicked, not at the tree root.
                    this.__openfolder_findfolders(var__openfolder_root + var__openfolder_spath, "node1");
                }

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__openfolder_tvwfolders_afterselect");
                return "";
            }
        }
        /// <summary>
        /// Rebuilds var__main_sbg from the .sbg files in the work folder, then the tree. For each
        /// file it reads all bytes, takes a duration from the last line that starts with '+' after
        /// a line break, and joins the '#' comment lines into text holding title, category and
        /// description. Missing titles fall back to the file name and missing categories to
        /// "(Uncategorized)". __main_alfiles holds the search results until __main_updatetree
        /// reuses it for sort keys, so column 0 is copied out first.
        /// </summary>
        private string __main_sbg2tree()  {
            string var__main_alpath;
            string var__main_sstr;
            string var__main_sinfo;
            string var__main_lsbgcount;
            string var__main_ncount;
            string var__main_sformat;
            string var__main_i;
            string var__main_j;
            string var__main_dur;
            bool nextCase;
            double final__main_i;
            double var__main_ioriginal__main_i;
            double final__main_j;
            double var__main_joriginal__main_j;
            try  {
                // A one-dimensional empty array means an empty folder leaves no old rows. Loops
                // over it use GetLength(0) = 0 and run zero times.
                this.var__main_sbg = new string[0];
                __main_statuswrite("Gathering SBGs, please wait...", "1");
                Cursor.Current = Convert.ToBoolean("true".ToLower(cul)) ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
                __main_alfiles.Clear();
                // FileSearch fills the list registered under the given name with the matching
                // paths.
                this.Other.FileSearch("__main_alfiles", var__main_swork, "*.sbg").ToString(cul);

                var__main_lsbgcount = __main_alfiles.Count.ToString(cul);
                if (!LCompareEqual(var__main_lsbgcount, "0"))  {
                    __main_statuswrite("Parsing information, please wait...", "1");
                    // Six columns per file, matching the layout used by sorting and display.
                    var__main_sbg = new string[(int)(var__main_lsbgcount == "" ? 0 : double.Parse(var__main_lsbgcount, cul)), 6];
                    // None of the replaced letters occur in this literal, so the format stays
                    // "HH:mm:ss" for DateTimeParse below.
                    this.timeFormat = "HH:mm:ss".Replace("M", "m").Replace("S", "s").Replace("T", "t");
                    if (htControls["__main_sex"] != null) {
                        CEnhancedObject.htShemotAzamim.Remove(htControls["__main_sex"]);

                    }

                    // A fresh string helper is created for each rebuild and disposed at the end.
                    __main_sex = new StringsEx.StringsEx();
                    htControls["__main_sex"] = __main_sex;
                    CEnhancedObject.htShemotAzamim[__main_sex] = "__main_sex";
                    var__main_i = "0";
                    final__main_i = (var__main_lsbgcount == "" ? 0 : double.Parse(var__main_lsbgcount, cul)) - 1;
                    var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                    while (var__main_ioriginal__main_i <= final__main_i) {
                        // Pumps messages between files so the form stays responsive during a long
                        // scan.
                        System.Windows.Forms.Application.DoEvents();
                        // Path.Combine returns the second part unchanged when it is rooted, so
                        // full search results open as they are. Opening with OpenOrCreate and read
                        // access is expected to find the file the search just listed.
                        htStreams.Add("_main_f1", new CStreamRandom(System.IO.Path.Combine(b4pdir, __main_alfiles[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul))].ToString()), FileMode.OpenOrCreate, FileAccess.Read));
                        if (htControls["__main_bin"] != null) {
                            CEnhancedObject.htShemotAzamim.Remove(htControls["__main_bin"]);

                        }

                        // The reader wraps the stream stored under "_main_f1".
                        __main_bin = new BinaryFile.BinaryFile((Stream)htStreams["_main_f1"], Convert.ToBoolean("true".ToLower(cul)));
                        htControls["__main_bin"] = __main_bin;
                        CEnhancedObject.htShemotAzamim[__main_bin] = "__main_bin";
                        var__main_dur = __main_bin.Length.ToString(cul);
                        // The buffer is sized to the whole file, so the file is read in one call.
                        this.var__main_fbytes = new byte[(int)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul))];
                        __main_bin.ReadBytes((byte[])this.var__main_fbytes, (int)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)));
                        // The stream is closed and its key removed before parsing, so the next
                        // file can Add the same key.
                        if (htStreams.Contains("_main_f1")) {
                            ((IStream)htStreams["_main_f1"]).Close();
                            htStreams.Remove("_main_f1");
                            GC.Collect();
                        }

                        // The whole file becomes one string, which is searched for the duration
                        // and split into lines below.
                        var__main_sstr = __main_bin.BytesToString((byte[])this.var__main_fbytes, 0, (int)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)));
                        // Searches back from the end for a line break followed by '+'. The +2
                        // steps over the line break. A result of -1 gives 1, which fails the > 1
                        // test and marks the duration unknown.
                        var__main_dur = (__main_sex.LastIndexOf(var__main_sstr, "\r" + "\n" + "+", (int)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul))) + 2).ToString(cul);
                        if ((var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)) > 1)  {
                            // Takes 9 characters and trims '+', '-' and spaces from both ends, so
                            // "+01:30:00" becomes "01:30:00" for parsing with timeFormat.
                            var__main_dur = __main_sex.Mid(var__main_sstr, (int)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)), 9);
                            var__main_dur = __str_sclean(var__main_dur, "+- ", "0", "1");
                            var__main_dur = this.Other.DateTimeParse(var__main_dur, this.timeFormat).ToString(cul);
                            // The parse result is used as a tick count, and minutes are hours*60 +
                            // minutes + seconds/60. For example, 00:45:40 gives 45 + 0.67 = 45.67.
                            var__main_dur = (new DateTime((long)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul))).Hour * 60 + new DateTime((long)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul))).Minute + new DateTime((long)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul))).Second / 60d).ToString(cul);
                            // Math.Round rounds halves to the even neighbour, so 45.67 gives 46
                            // but 44.5 gives 44.
                            var__main_dur = System.Math.Round(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul), 0).ToString(cul);
                            // A time under half a minute rounds to 0 and is treated as unknown.
                            if ((var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)) > 0)  {
                                // "D2" lowered to "d2" starts with 'd', so the integer path is
                                // used: 46 gives "46 Minutes" and 5 gives "05 Minutes".
                                var__main_sformat = "D2".ToLower(cul);
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 4] = (var__main_sformat[0] != 'd'
                                    ? (var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)).ToString(var__main_sformat, cul)
                                    : ((int)(var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul))).ToString(var__main_sformat, cul)) + " Minutes";
                            }
                            else {
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 4] = "(Unknown Duration)";
                            }

                        }
                        else {
                            ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 4] = "(Unknown Duration)";
                        }

                        // Splitting on CR and LF separately leaves an empty entry between the two
                        // halves of each CRLF, and the length test below skips it.
                        var__main_sfields = var__main_sstr.Split("\r\n".ToCharArray());
                        var__main_j = "0";
                        final__main_j = ((Array)this.var__main_sfields).GetLength(0) - 1;
                        var__main_joriginal__main_j = double.Parse(var__main_j, cul);
                        while (var__main_joriginal__main_j <= final__main_j) {
                            var__main_alpath = ((string[])var__main_sfields)[(int)(var__main_j == "" ? 0 : double.Parse(var__main_j, cul))];
                            var__main_dur = (var__main_alpath == null ? "" : var__main_alpath).Length.ToString(cul);
                            if ((var__main_dur == "" ? 0 : double.Parse(var__main_dur, cul)) > 0)  {
                                var__main_sstr = __main_sex.Left(var__main_alpath == null ? "" : var__main_alpath, 1);
                                // Only lines whose first character is '#' contribute to the title,
                                // category and description.
                                if (string.Compare(var__main_sstr, "#", true, cul).ToString(cul) == "0")  {
                                    var__main_sstr = var__main_alpath == null ? "" : var__main_alpath;
                                    // Leading trim characters are removed. A line that is empty
                                    // afterwards becomes two line-break tags, a paragraph break
                                    // that column 5 keeps as markup.
                                    var__main_sstr = __main_sex.TrimLeftChars(var__main_sstr, (char[])var__main_cbads);
                                    if (var__main_sstr.Length.ToString(cul) == "0") var__main_sstr = "<br />" + "<br />";
                                    // Lines are joined without a separator, so only NUL characters
                                    // in the text divide the fields split below.
                                    __main_sb.Append(var__main_sstr);
                                }

                            }

                            var__main_joriginal__main_j += 1;
                            var__main_j = var__main_joriginal__main_j.ToString(cul);
                        }

                        var__main_sstr = __main_sb.ToString();
                        // The builder is emptied for the next file after its text is read.
                        __main_sb.Remove(0, (int)__main_sb.Length);
                        // The number of NUL-separated pieces picks the fields: one piece is
                        // description only, two are title and description, and three or more are
                        // title, category and description, with any further pieces ignored.
                        var__main_sfields = var__main_sstr.Split(Convert.ToChar(0).ToString(cul).ToCharArray());
                        nextCase = false;
                        var__main_ncount = ((Array)var__main_sfields).GetLength(0).ToString(cul);
                        // Same multi-way pattern as elsewhere: the matching branch runs once and
                        // an empty count is retried as "0".
                        while (true) {
                            if (var__main_ncount == "0")  {
                                nextCase = true;
                            }
                            else if (var__main_ncount == "1")  {
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 5] = __main_sex.Trim(((string[])var__main_sfields)[0]);
                                nextCase = true;
                            }
                            else if (var__main_ncount == "2")  {
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2] = __main_sex.Trim(((string[])var__main_sfields)[0]);
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 5] = __main_sex.Trim(((string[])var__main_sfields)[1]);
                                nextCase = true;
                            }
                            else  {
                                if (var__main_ncount == "")  {
                                    var__main_ncount = "0";
                                    continue;
                                }

                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2] = __main_sex.Trim(((string[])var__main_sfields)[0]);
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 3] = __main_sex.Trim(((string[])var__main_sfields)[1]);
                                ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 5] = __main_sex.Trim(((string[])var__main_sfields)[2]);
                                nextCase = true;
                            }

                            if (nextCase || !(var__main_ncount == "")) break;
                            var__main_ncount = "0";
                        }

                        ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 0] = __main_alfiles[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul))].ToString();
                        var__main_alpath = ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 0];
                        // The cover path uses the file name cut at its last dot, the work folder
                        // with forward slashes and a "BMP" subfolder. __main_tvwmain_afterselect
                        // shows it only if that file exists.
                        var__main_sstr = Path.GetFileName(var__main_alpath == null ? "" : var__main_alpath);
                        var__main_dur = __main_sex.LastIndexOf(var__main_sstr, ".", var__main_sstr.Length).ToString(cul);
                        var__main_sstr = __str_sleft(var__main_sstr, var__main_dur);
                        var__main_sstr = var__main_swork.Replace(@"\", @"/") + "/BMP/" + var__main_sstr + ".bmp";
                        ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 1] = var__main_sstr;
                        var__main_ioriginal__main_i += 1;
                        var__main_i = var__main_ioriginal__main_i.ToString(cul);
                    }

                    // The second pass fills defaults for rows whose comments gave no title or
                    // category.
                    var__main_i = "0";
                    final__main_i = (var__main_lsbgcount == "" ? 0 : double.Parse(var__main_lsbgcount, cul)) - 1;
                    var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                    while (var__main_ioriginal__main_i <= final__main_i) {
                        var__main_sinfo = ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2];
                        // A missing title falls back to the bare file name, extension included.
                        if ((var__main_sinfo == null ? "" : var__main_sinfo).Length.ToString(cul) == "0")  {
                            var__main_alpath = ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 0];
                            ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2] = Path.GetFileName(var__main_alpath == null ? "" : var__main_alpath);
                        }

                        var__main_sinfo = ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 3];
                        if ((var__main_sinfo == null ? "" : var__main_sinfo).Length.ToString(cul) == "0") ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 3] = "(Uncategorized)";

                        var__main_ioriginal__main_i += 1;
                        var__main_i = var__main_ioriginal__main_i.ToString(cul);
                    }

                }

                Cursor.Current = Convert.ToBoolean("false".ToLower(cul)) ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
                // Runs after all rows are filled, since it refills __main_alfiles with sort keys
                // built from the rows.
                __main_updatetree();
                // The sort menu makes sense only with files present.
                if ((var__main_lsbgcount == "" ? 0 : double.Parse(var__main_lsbgcount, cul)) > 0)  {
                    this.__main_mnufilesort.Enabled = Convert.ToBoolean("true".ToLower(cul));
                }
                else {
                    this.__main_mnufilesort.Enabled = Convert.ToBoolean("false".ToLower(cul));
                }

                // Play Random needs at least two files and a player path.
                if ((var__main_lsbgcount == "" ? 0 : double.Parse(var__main_lsbgcount, cul)) > 1 && (var__main_ssbagene.Length > 0))  {
                    __main_mnufileplayrandom.Enabled = Convert.ToBoolean("true".ToLower(cul));
                }
                else {
                    __main_mnufileplayrandom.Enabled = Convert.ToBoolean("false".ToLower(cul));
                }

                // Releases the string helper created for this rebuild.
                if (__main_sex != null)
                    if (__main_sex is IDisposable)
                        ((IDisposable)__main_sex).Dispose();

                var__main_sfields = new String[0];
                return "";
            }
            catch(Exception ex) {
                // Closes and removes the stream on failure, so the next scan's Add of "_main_f1"
                // does not throw.
                if (htStreams.Contains("_main_f1")) {
                    ((IStream)htStreams["_main_f1"]).Close();
                    htStreams.Remove("_main_f1");
                }

                ShowError(ex, "__main_sbg2tree");
                return "";
            }
        }
        /// <summary>
        /// Callback for the folder picker. It receives the chosen path and makes it the work
        /// folder, falling back to the program folder. The player is searched for again because the
        /// work folder is searched first, and then the list is rebuilt. __main_updatesbagen must
        /// run before __main_sbg2tree because both refill __main_alfiles and only the last fill
        /// survives for the tree.
        /// </summary>
        private string __main_afterselect(string var__main_result)  {
            try  {
                ((Control)this.__main_frmmain).Focus();
                __main_updatework(var__main_result);
                __main_updatesbagen();
                __main_sbg2tree();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_afterselect");
                return "";
            }
        }
        /// <summary>
        /// Replaces the contents of __main_alfiles with one key per row and sorts them using a
        /// comparer from Other. Category mode builds "category\0title\0row", duration mode
        /// "duration\0title\0row" and title mode "title\0row". The row index is always the last
        /// field, so display code can map a tree entry back to its row.
        /// </summary>
        private string __main_sbgsort()  {
            string var__main_lsortcase;
            string var__main_i;
            bool nextCase;
            double final__main_i;
            double var__main_ioriginal__main_i;
            try  {

                __main_alfiles.Clear();
                nextCase = false;
                var__main_lsortcase = var__main_lsort;
                while (true) {
                    if (var__main_lsortcase == "1") {
                        // cat
                        var__main_i = "0";
                        // GetLength(0) is the row count. For the empty one-dimensional array left
                        // by an empty folder it is 0, so the loop never casts the array.
                        final__main_i = ((Array)this.var__main_sbg).GetLength(0) - 1;
                        var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                        while (var__main_ioriginal__main_i <= final__main_i) {
                            __main_alfiles.Add(((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 3] + '\0' + ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2] + '\0' + var__main_i);
                            var__main_ioriginal__main_i += 1;
                            var__main_i = var__main_ioriginal__main_i.ToString(cul);
                        }

                        nextCase = true;
                    }
                    else if (var__main_lsortcase == "2") {
                        // dur
                        var__main_i = "0";
                        final__main_i = ((Array)this.var__main_sbg).GetLength(0) - 1;
                        var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                        while (var__main_ioriginal__main_i <= final__main_i) {
                            __main_alfiles.Add(((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 4] + '\0' + ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2] + '\0' + var__main_i);
                            var__main_ioriginal__main_i += 1;
                            var__main_i = var__main_ioriginal__main_i.ToString(cul);
                        }

                        nextCase = true;
                    }
                    else {
                        // An empty mode is retried as "0", which lands back here and builds title
                        // keys.
                        if (var__main_lsortcase == "") {
                            var__main_lsortcase = "0";
                            continue;
                        }

                        // name
                        var__main_i = "0";
                        final__main_i = ((Array)this.var__main_sbg).GetLength(0) - 1;
                        var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                        while (var__main_ioriginal__main_i <= final__main_i) {
                            __main_alfiles.Add(((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2] + '\0' + var__main_i);
                            var__main_ioriginal__main_i += 1;
                            var__main_i = var__main_ioriginal__main_i.ToString(cul);
                        }

                        nextCase = true;
                    }

                    if (nextCase || !(var__main_lsortcase == "")) break;
                    var__main_lsortcase = "0";
                }

                // Keys start with the grouping field, so entries of one group end up next to each
                // other for __main_updatetree.
                __main_alfiles.Sort(this.Other.GetComparar(1));
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_sbgsort");
                return "";
            }
        }
        /// <summary>
        /// Maps the check state to "1" or "0". Boolean text is lowered first because ToString gives
        /// "True".
        /// </summary>
        private string __main_chknosleep_click()  {
            try  {
                switch (__main_chknosleep.Checked.ToString(cul).ToLower(cul)) {
                    case "true":
                        var__main_lnosleep = "1";
                        break;
                    default:
                        var__main_lnosleep = "0";
                        break;
                }
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_chknosleep_click");
                return "";
            }
        }
        /// <summary>
        /// Same mapping for the dimming option.
        /// </summary>
        private string __main_chkdim_click()  {
            try  {
                switch (__main_chkdim.Checked.ToString(cul).ToLower(cul)) {
                    case "true":
                        var__main_ldim = "1";
                        break;
                    default:
                        var__main_ldim = "0";
                        break;
                }
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_chkdim_click");
                return "";
            }
        }
        /// <summary>
        /// Builds the reversed string one character at a time from the last index down to 0; "abc"
        /// gives "cba" and an empty input gives "".
        /// </summary>
        private string __str_sreverse(string var__str_sstring)  {
            string var__str_slen;
            string var__str_nstr;
            string var__str_i;
            double step__str_i;
            double final__str_i;
            double var__str_ioriginal__str_i;
            try  {
                var__str_slen = var__str_sstring.Length.ToString(cul);
                if (LCompareEqual(var__str_slen, "0")) return "";

                var__str_i = ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - 1).ToString(cul);
                var__str_nstr = "";
                step__str_i = -1;
                final__str_i = 0;
                var__str_ioriginal__str_i = double.Parse(var__str_i, cul);
                while (step__str_i > 0 ? var__str_ioriginal__str_i <= final__str_i : var__str_ioriginal__str_i >= final__str_i) {
                    var__str_nstr = var__str_nstr + var__str_sstring[(int)(var__str_i == "" ? 0 : double.Parse(var__str_i, cul))].ToString(cul);
                    var__str_ioriginal__str_i += step__str_i;
                    var__str_i = var__str_ioriginal__str_i.ToString(cul);
                }

                return var__str_nstr;
            }
            catch(Exception ex) {
                ShowError(ex, "__str_sreverse");
                return "";
            }
        }
        /// <summary>
        /// Builds the parts of the main form created at run time and applies the loaded settings.
        /// The tab control must exist before the panels are sized from it and added as pages, and
        /// the splitter before the tree and browser it docks. The holder nodes must exist before
        /// __main_updatetree uses them. It also reads the file association, loads Readme.txt into
        /// the about page and creates the tree's context menu.
        /// </summary>
        private string __main_init_gui()  {

            string var__main_height;
            string var__main_lsortcase;
            bool nextCase;
            try {
                if (htControls["__main_obj"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_obj"]);
                }

                // Wrapping the work-path box and setting ReadOnly means the path changes only
                // through the folder picker.
                __main_obj = new Door.Object(Convert.ToBoolean("false".ToLower(cul)));
                htControls["__main_obj"] = __main_obj;
                CEnhancedObject.htShemotAzamim[__main_obj] = "__main_obj";
                __main_obj.FromControl((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_txtworkpath.propName.Substring(1, __main_txtworkpath.propName.Length - 1))));
                __main_obj.SetProperty("ReadOnly", "true");
                if (htControls["__main_tbsmain"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_tbsmain"]);

                }

                // The tab control spans the full screen width, and its height is the screen height
                // minus 52 scaled units; a 240×320 screen with scales of 1 gives 240×268.
                __main_tbsmain = new TabControl.TabControl((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_frmmain.propName.Substring(1, __main_frmmain.propName.Length - 1))), (int)(0 * fixX), (int)(0 * fixY), (int)((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / fixX) * fixX), (int)(((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 52 * scaleY) / fixY) * fixY));
                htControls["__main_tbsmain"] = __main_tbsmain;
                CEnhancedObject.htShemotAzamim[__main_tbsmain] = "__main_tbsmain";
                // Page order sets the indexes used elsewhere: 1 is Options and 2 is the about
                // page.
                __main_tbsmain.AddTabPage("Viewer");
                __main_tbsmain.AddTabPage("Options");
                __main_tbsmain.AddTabPage("Info");
                ((Control)__main_pnlmain1).Width = (int)((__main_tbsmain.Width / fixX) * fixX);
                ((Control)__main_pnlmain1).Height = (int)((((__main_tbsmain.Height / fixY) - 25)) * fixY);
                ((Control)__main_pnlmain2).Width = (int)((__main_tbsmain.Width / fixX) * fixX);
                ((Control)__main_pnlmain2).Height = (int)((__main_tbsmain.Height / fixY) * fixY);
                ((Control)__main_pnlmain3).Width = (int)((__main_tbsmain.Width / fixX) * fixX);
                ((Control)__main_pnlmain3).Height = (int)((__main_tbsmain.Height / fixY) * fixY);
                // The splitter lives in the first panel and divides it between the tree and the
                // browser.
                if (htControls["__main_splmain"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_splmain"]);
                }

                __main_splmain = new ControlsExDevice.Splitter((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_pnlmain1.propName.Substring(1, __main_pnlmain1.propName.Length - 1))));
                htControls["__main_splmain"] = __main_splmain;
                CEnhancedObject.htShemotAzamim[__main_splmain] = "__main_splmain";
                __main_splmain.Dock = 1;
                __main_splmain.Height = (int)(8.5 * fixY);
                __main_splmain.MinExtra = 30;
                __main_splmain.MinSize = 15;
                if (htControls["__main_tvwmain"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_tvwmain"]);
                }

                // The tree's height comes from the saved value that __main_loadsettings checked
                // against the panel height.
                __main_tvwmain = new TreeView.TreeView((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_pnlmain1.propName.Substring(1, __main_pnlmain1.propName.Length - 1))), (int)(0 * fixX), (int)(0 * fixY), (int)(0 * fixX), (int)((var__main_lheight == "" ? 0 : double.Parse(var__main_lheight, cul)) * fixY));
                htControls["__main_tvwmain"] = __main_tvwmain;
                CEnhancedObject.htShemotAzamim[__main_tvwmain] = "__main_tvwmain";
                // Selections go through CEnhancedObject.MetapelEruim, which dispatches the event.
                __main_tvwmain.AfterSelect += new EventHandler(CEnhancedObject.MetapelEruim);
                __main_splmain.SetControlDockStyle((Control)CEnhancedObject.GetControlStringOrRef("main", __main_tvwmain.ControlRef), 1);
                // Image 0 is shown for the selected item, 1 for group nodes and 2 for plain items,
                // matching the indexes set in __main_updatetree.
                __main_tvwmain.AddImage2((Image)__main_imltree[0]);
                __main_tvwmain.AddImage2((Image)__main_imltree[1]);
                __main_tvwmain.AddImage2((Image)__main_imltree[2]);
                if (htControls["__main_wbmain"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_wbmain"]);

                }

                __main_wbmain = new WebBrowser.WebBrowser((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_pnlmain1.propName.Substring(1, __main_pnlmain1.propName.Length - 1))), (int)(0 * fixX), (int)(0 * fixY), (int)(0 * fixX), (int)(0 * fixY));
                htControls["__main_wbmain"] = __main_wbmain;
                CEnhancedObject.htShemotAzamim[__main_wbmain] = "__main_wbmain";
                // The browser takes the space the splitter leaves after the tree.
                __main_splmain.SetControlDockStyle((Control)CEnhancedObject.GetControlStringOrRef("main", __main_wbmain.ControlRef), 5);
                // The z-order calls keep the tree, splitter and browser stacked so that docking
                // lays them out in turn.
                __main_splmain.BringControlToFront((Control)CEnhancedObject.GetControlStringOrRef("main", __main_tvwmain.ControlRef));
                __main_splmain.BringToFront();
                __main_splmain.BringControlToFront((Control)CEnhancedObject.GetControlStringOrRef("main", __main_wbmain.ControlRef));
                __main_lblver.Text = var__main_sver;
                ((Control)this.__main_txtabout).Height = (int)((((((Control)__main_pnlmain3).Height / fixY) - 97)) * fixY);
                if (htControls["__main_flb"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_flb"]);
                }

                // The form helper library is bound to the main form and sets fonts, alignment and
                // context menus below.
                __main_flb = new FormLib.FormLib((Form)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_frmmain.propName.Substring(1, __main_frmmain.propName.Length - 1))), this);
                htControls["__main_flb"] = __main_flb;
                CEnhancedObject.htShemotAzamim[__main_flb] = "__main_flb";
                __main_flb.SetFontStyle((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_lblabout.propName.Substring(1, __main_lblabout.propName.Length - 1))), Convert.ToBoolean("true".ToLower(cul)), Convert.ToBoolean("false".ToLower(cul)), Convert.ToBoolean("false".ToLower(cul)), Convert.ToBoolean("false".ToLower(cul)));
                __main_flb.SetFontStyle((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_cmdbrowse.propName.Substring(1, __main_cmdbrowse.propName.Length - 1))), Convert.ToBoolean("true".ToLower(cul)), Convert.ToBoolean("false".ToLower(cul)), Convert.ToBoolean("false".ToLower(cul)), Convert.ToBoolean("false".ToLower(cul)));
                __main_flb.TextAlignment((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_lblabout.propName.Substring(1, __main_lblabout.propName.Length - 1))), (int)__main_flb.alRight);
                __main_flb.TextAlignment((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_lblver.propName.Substring(1, __main_lblver.propName.Length - 1))), (int)__main_flb.alRight);
                // Each panel becomes the content of one page, placed at its top-left corner.
                __main_tbsmain.AddControl((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_pnlmain1.propName.Substring(1, __main_pnlmain1.propName.Length - 1))), 0, (int)(0 * fixX), (int)(0 * fixY));
                __main_tbsmain.AddControl((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_pnlmain2.propName.Substring(1, __main_pnlmain2.propName.Length - 1))), 1, (int)(0 * fixX), (int)(0 * fixY));
                __main_tbsmain.AddControl((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_pnlmain3.propName.Substring(1, __main_pnlmain3.propName.Length - 1))), 2, (int)(0 * fixX), (int)(0 * fixY));
                // The saved tab index was clamped to 0..2 on load, so it always names an existing
                // page.
                __main_tbsmain.SelectedIndex = (int)(var__main_ltab == "" ? 0 : double.Parse(var__main_ltab, cul));
                // Checks the menu item for the loaded sort mode. An empty mode becomes "0", so a
                // first run shows Title checked.
                nextCase = false;
                var__main_lsortcase = var__main_lsort;
                while (true) {
                    if (var__main_lsortcase == "0")  {
                        __main_mnufilesortname.Checked = Convert.ToBoolean("true".ToLower(cul));
                        nextCase = true;
                    }
                    else if (var__main_lsortcase == "1")  {
                        __main_mnufilesortcategory.Checked = Convert.ToBoolean("true".ToLower(cul));
                        nextCase = true;
                    }
                    else if (var__main_lsortcase == "2")  {
                        __main_mnufilesortduration.Checked = Convert.ToBoolean("true".ToLower(cul));
                        nextCase = true;
                    }

                    if (nextCase || !(var__main_lsortcase == "")) break;
                    var__main_lsortcase = "0";
                }

                if (LCompareEqual(var__main_lnosleep, "1"))
                    __main_chknosleep.Checked = Convert.ToBoolean("true".ToLower(cul));

                if (LCompareEqual(var__main_ldim, "1"))
                    __main_chkdim.Checked = Convert.ToBoolean("true".ToLower(cul));

                // Runs before the association check. When no player is found it has already
                // removed the association, so the check below reads it as absent.
                __main_updatesbagen();
                __main_reg.RootKey(2147483648U);
                __main_reg.CreateSubKey("", ".sbg");
                var__main_height = this.Other.GetStringFromObject(__main_reg.GetValue(".sbg", ""));
                // Exact, case-sensitive match of the file type's default value against the class
                // name written by __main_sbgassoc.
                if (string.Compare(var__main_height, "SBaGen", false, cul).ToString(cul) == "0") {
                    __main_chkassoc.Checked = Convert.ToBoolean("true".ToLower(cul));
                }
                else  {
                    __main_chkassoc.Checked = Convert.ToBoolean("false".ToLower(cul));
                }

                // The wrapper object is rebuilt around the about box to make it read-only too.
                if (htControls["__main_obj"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_obj"]);
                }

                __main_obj = new Door.Object(Convert.ToBoolean("false".ToLower(cul)));
                htControls["__main_obj"] = __main_obj;
                CEnhancedObject.htShemotAzamim[__main_obj] = "__main_obj";
                __main_obj.FromControl((Control)CEnhancedObject.GetControlStringOrRef("main", Dbasic.Other.UnfixModuleName(__main_txtabout.propName.Substring(1, __main_txtabout.propName.Length - 1))));
                __main_obj.SetProperty("ReadOnly", "true");
                // Both Path.Combine parts hold the full path, and a rooted second part is returned
                // unchanged. OpenOrCreate creates an empty file when Readme.txt is missing.
                htStreams.Add("_main_f1", new CStreamRandom(System.IO.Path.Combine(b4pdir, b4pdir + Convert.ToChar(92) + "Readme.txt"), FileMode.OpenOrCreate, FileAccess.Read));
                if (htControls["__main_bin"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_bin"]);
                }

                __main_bin = new BinaryFile.BinaryFile((Stream)htStreams["_main_f1"], Convert.ToBoolean("true".ToLower(cul)));
                htControls["__main_bin"] = __main_bin;
                CEnhancedObject.htShemotAzamim[__main_bin] = "__main_bin";
                // The file is read in one call sized to its length.
                this.var__main_fbytes = new byte[(int)__main_bin.Length];
                __main_bin.ReadBytes((byte[])this.var__main_fbytes, (int)__main_bin.Length);
                // An empty file leaves the default text that initialize put in the about box.
                if (((Array)this.var__main_fbytes).GetLength(0) > 0)  {
                    var__main_height = __main_bin.BytesToString((byte[])this.var__main_fbytes, 0, (int)__main_bin.Length);
                    ((Control)__main_txtabout).Text = var__main_height;
                }

                // Closes and removes the stream before the delete below, which could fail while
                // the file is still open.
                if (htStreams.Contains("_main_f1")) {
                    ((IStream)htStreams["_main_f1"]).Close();
                    htStreams.Remove("_main_f1");
                    GC.Collect();
                }

                // Deletes a zero-length Readme.txt, which includes one that OpenOrCreate just
                // created.
                if (((Array)this.var__main_fbytes).GetLength(0).ToString(cul) == "0") System.IO.File.Delete(System.IO.Path.Combine(b4pdir, b4pdir + Convert.ToChar(92) + "Readme.txt"));

                if (htControls["__main_ndmain"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_ndmain"]);
                }

                // Reusable node wrapper that routines repoint at different tree nodes.
                __main_ndmain = new TreeView.Node();
                htControls["__main_ndmain"] = __main_ndmain;
                CEnhancedObject.htShemotAzamim[__main_ndmain] = "__main_ndmain";
                if (htControls["__main_ndnocat"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_ndnocat"]);

                }

                __main_ndnocat = new TreeView.Node();
                htControls["__main_ndnocat"] = __main_ndnocat;
                CEnhancedObject.htShemotAzamim[__main_ndnocat] = "__main_ndnocat";
                // Adding and then removing leaves a detached node. __main_updatetree fills it and
                // appends it at the end of the tree when it has children.
                __main_ndnocat.Value = __main_tvwmain.AddNewNode("(Uncategorized)");
                __main_tvwmain.RemoveNode(__main_ndnocat.Value);
                __main_ndnocat.ImageIndex = 1;
                __main_ndnocat.SelectedImageIndex = 1;
                if (htControls["__main_ndnodur"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_ndnodur"]);
                }

                __main_ndnodur = new TreeView.Node();
                htControls["__main_ndnodur"] = __main_ndnodur;
                CEnhancedObject.htShemotAzamim[__main_ndnodur] = "__main_ndnodur";
                __main_ndnodur.Value = __main_tvwmain.AddNewNode("(Unknown Duration)");
                __main_tvwmain.RemoveNode(__main_ndnodur.Value);
                __main_ndnodur.ImageIndex = 1;
                __main_ndnodur.SelectedImageIndex = 1;
                if (htControls["__main_mnucon"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_mnucon"]);
                }

                // The context menu's clicks go through the same dispatcher as other events and end
                // in __main_mnucon_click.
                __main_mnucon = new FormLib.ContextMenu();
                htControls["__main_mnucon"] = __main_mnucon;
                CEnhancedObject.htShemotAzamim[__main_mnucon] = "__main_mnucon";
                __main_mnucon.Click += new EventHandler(CEnhancedObject.MetapelEruim);
                // Drops the readme bytes now that they are no longer needed.
                this.var__main_fbytes = new byte[0];
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_init_gui");
                return "";
            }
        }
        /// <summary>
        /// Sets the work folder. Trailing slashes and backslashes are stripped, so "\Docs\" becomes
        /// "\Docs", and an empty or missing folder falls back to b4pdir. Path.Combine returns a
        /// rooted second part unchanged, so absolute paths are checked as given and relative ones
        /// against the program folder.
        /// </summary>
        private string __main_updatework(string var__main_snewpath)  {
            try  {
                var__main_snewpath = __str_sclean(var__main_snewpath, @"\/", "2", "0");
                if (var__main_snewpath.Length.ToString(cul) == "0" || System.IO.Directory.Exists(System.IO.Path.Combine(b4pdir, var__main_snewpath)).ToString(cul).ToLower(cul) == "false") 
                    var__main_snewpath = this.b4pdir;

                // The text box shows the folder actually used, which may be the fallback rather
                // than the input.
                var__main_swork = var__main_snewpath;
                ((Control)this.__main_txtworkpath).Text = var__main_swork;
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_updatework");
                return "";
            }
        }
        /// <summary>
        /// Radio-group update for mode "0", followed by a rebuild of the tree.
        /// </summary>
        private string __main_mnufilesortname_click()  {
            try  {
                __main_mnufilesortcategory.Checked = Convert.ToBoolean("false".ToLower(cul));
                __main_mnufilesortduration.Checked = Convert.ToBoolean("false".ToLower(cul));
                __main_mnufilesortname.Checked = Convert.ToBoolean("true".ToLower(cul));
                var__main_lsort = "0";

                __main_updatetree();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufilesortname_click");
                return "";
            }
        }
        /// <summary>
        /// Plays the selected row and waits for the player, so the catalog stays open.
        /// </summary>
        private string __main_mnufileplay_click()  {
            try  {
                __main_sbgplay(var__main_lcur, "1");
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufileplay_click");
                return "";
            }
        }
        /// <summary>
        /// Opens the folder picker and records which routine receives the result. spath is cleared
        /// first because the close handler appends to it. The folder tree is built only the first
        /// time.
        /// </summary>
        private string __openfolder_show(string var__openfolder_returntosub)  {
            try  {

                this.var__openfolder_spath = "";
                this.var__openfolder_returnto = var__openfolder_returntosub;
                if (this.var__openfolder_needtoinitialize.ToLower(cul) == "true") __openfolder_initialize();

                __openfolder_frmopenfolder.show();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__openfolder_show");
                return "";
            }
        }
        /// <summary>
        /// Unlike the other wrappers, the text is not HTML-encoded, so markup in descriptions, such
        /// as the line breaks added by __main_sbg2tree, renders as markup.
        /// </summary>
        private string __main_shtmlcspan(string var__main_sstr)  {
            string var__main_res = "";
            try  {
                var__main_res = "<span>" + var__main_sstr + "</span>";
                return var__main_res;
            }
            catch(Exception ex) {
                ShowError(ex, "__main_shtmlcspan");
                return "";
            }
        }
        /// <summary>
        /// Writes or removes the registry keys that open .sbg files with the player. "0" deletes
        /// the file-type key and its class key; any other value creates them. If a deletion throws,
        /// the catch records the error, sets err__main_sbgassoc and calls itself; the re-entry sees
        /// the flag, clears it and returns, so the failure is not shown. Errors while creating keys
        /// go to ShowError.
        /// </summary>
        private string __main_sbgassoc(string var__main_bassoc)  {
            int nCase = 0;
            try  {
                if (err__main_sbgassoc == 1) {
                    err__main_sbgassoc = 0;
                }
                else  {
                    __main_reg.RootKey(2147483648U);
                    if (LCompareEqual(var__main_bassoc, "0"))  {
                        // nCase marks that the failure came from the deletion branch, which the
                        // catch retries silently.
                        nCase = 1;
                        __main_reg.DeleteSubKeyTree("", ".sbg");
                        __main_reg.DeleteSubKeyTree("", "SBaGen");
                    }
                    else  {
                        // The file type's default value names the class key. The class key gets a
                        // description, an icon taken from the player's first icon (",0"), an Open
                        // verb and a command. In the command the shell substitutes the opened file
                        // for %1, quoted so that paths with spaces work.
                        __main_reg.CreateSubKey("", ".sbg");
                        __main_reg.SetStringValue(".sbg", "", "SBaGen");
                        __main_reg.CreateSubKey("", "SBaGen");
                        __main_reg.SetStringValue("SBaGen", "", "SBaGen binaural beat sequence");
                        __main_reg.CreateSubKey("", "SBaGen\\DefaultIcon");
                        __main_reg.SetStringValue("SBaGen\\DefaultIcon", "", var__main_ssbagene + ",0");
                        __main_reg.CreateSubKey("", "SBaGen\\Shell");
                        __main_reg.CreateSubKey("", "SBaGen\\Shell\\Open");
                        __main_reg.SetStringValue("SBaGen\\Shell\\Open", "", "&Play with SBaGen");
                        __main_reg.CreateSubKey("", "SBaGen\\Shell\\Open\\Command");
                        __main_reg.SetStringValue("SBaGen\\Shell\\Open\\Command", "", '"' + var__main_ssbagene + '"' + " -SE " + '"' + "%1" + '"');
                    }

                }

                return "";
            }
            catch(Exception ex) {
                // Only failures in the deletion branch take the silent path; anything else is
                // reported.
                if (nCase > 0) {
                    this.lastError = ex;
                    err__main_sbgassoc = nCase;
                    localVars = new string[0];
                    return __main_sbgassoc(var__main_bassoc);
                }
                else {
                    ShowError(ex, "__main_sbgassoc");
                    return "";
                }
            }
        }
        /// <summary>
        /// Looks for the player executable, first in the work folder and then in the program
        /// folder; if neither has it, the user is told and the Options page is shown. The first hit
        /// becomes the player path and enables the association box. Otherwise the path is cleared,
        /// the association removed and the box unchecked and disabled. __main_alfiles is left
        /// holding this search result, so __main_sbg2tree must run afterwards.
        /// </summary>
        private string __main_updatesbagen()  {
            try  {
                __main_alfiles.Clear();
                this.Other.FileSearch("__main_alfiles", var__main_swork, "sbagene.exe").ToString(cul);

                // The program folder is searched only when the work folder has no match.
                if (__main_alfiles.Count.ToString(cul) == "0")  {
                    this.Other.FileSearch("__main_alfiles", b4pdir, "sbagene.exe").ToString(cul);
                    if (__main_alfiles.Count.ToString(cul) == "0")  {
                        ((int)MessageBox.Show("The file " + '"' + "sbagene.exe" + '"' + " is required to be in the Work folder (see Options) in order to play the I-Doser sequence files contained in this release. Currently, you will only be able to view these files using this catalog, and not play them.", "SBaGen engine not found", MessageBoxButtons.OK, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)).ToString(cul);
                        // Shows the Options page, where the work folder can be changed.
                        __main_tbsmain.SelectedIndex = 1;
                    }

                }

                if (__main_alfiles.Count > 0)  {
                    // Only the first match is used when several are found.
                    var__main_ssbagene = __main_alfiles[0].ToString();
                    ((Control)__main_chkassoc).Enabled = Convert.ToBoolean("true".ToLower(cul));
                }
                else  {
                    var__main_ssbagene = "";

                    __main_sbgassoc("0");
                    __main_chkassoc.Checked = Convert.ToBoolean("false".ToLower(cul));
                    ((Control)__main_chkassoc).Enabled = Convert.ToBoolean("false".ToLower(cul));
                }

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_updatesbagen");
                return "";
            }
        }
        /// <summary>
        /// Picks a random row and plays it, waiting for the player. rnd.Next(0, n) returns 0..n-1,
        /// so the index is always a valid row; the menu item is enabled only when there are at
        /// least two files.
        /// </summary>
        private string __main_mnufileplayrandom_click()  {
            string var__main_ri;
            string var__main_playingtext;
            try  {
                var__main_ri = ((Array)var__main_sbg).GetLength(0).ToString(cul);

                var__main_ri = rnd.Next(0, (int)(var__main_ri == "" ? 0 : double.Parse(var__main_ri, cul))).ToString(cul);
                var__main_playingtext = "Playing " + ((string[,])var__main_sbg)[(int)(var__main_ri == "" ? 0 : double.Parse(var__main_ri, cul)), 2] + "...";

                __main_statuswrite(var__main_playingtext, "1");
                // Keeps the status text on screen for two seconds before the blocking player call.
                System.Threading.Thread.Sleep(2000);
                __main_sbgplay(var__main_ri, "1");
                // Redraws the browser after the player has exited.
                __main_wbmain.Refresh();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufileplayrandom_click");
                return "";
            }
        }
        /// <summary>
        /// Saves the settings when the main form closes, the only save point shown here.
        /// </summary>
        private string __main_frmmain_close()  {
            try  {
                __main_savesettings();

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_frmmain_close");
                return "";
            }
        }
        /// <summary>
        /// Rebuilds the tree from the sorted keys. In title mode each key becomes a top-level
        /// entry. In grouped modes each key goes under the root node whose text matches its first
        /// field, ignoring case, and a new group node is created when none matches. Entries grouped
        /// as "(Uncategorized)" or "(Unknown Duration)" collect in the detached holder nodes, which
        /// are appended at the end when not empty. The status line then reports the counts.
        /// </summary>
        private string __main_updatetree()  {
            string var__main_suncats = "";
            string var__main_scat;
            string var__main_stitle;
            string var__main_dhtm;
            string var__main_sfound;
            string var__main_i;
            string var__main_k;
            double final__main_i;
            double var__main_ioriginal__main_i;
            double final__main_k;
            double var__main_koriginal__main_k;
            try  {

                Cursor.Current = Convert.ToBoolean("true".ToLower(cul)) ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
                // Refreshes __main_alfiles with keys for the current sort mode before anything
                // reads it.
                __main_sbgsort();
                // Clears both the tree and the holder nodes' children so a rebuild does not
                // duplicate entries.
                __main_tvwmain.RemoveAllNodes();
                __main_ndnocat.Value.Nodes.Clear();
                __main_ndnodur.Value.Nodes.Clear();
                __main_tvwmain.Refresh();
                // With no files, a single plain line replaces the tree, shown without images,
                // lines or indent.
                if (__main_alfiles.Count.ToString(cul) == "0")  {
                    __main_tvwmain.ImageMode = Convert.ToBoolean("false".ToLower(cul));
                    __main_tvwmain.ShowLines = Convert.ToBoolean("false".ToLower(cul));
                    __main_tvwmain.Indent = 0;
                    __main_tvwmain.AddNewNode("(No valid files found)");
                }
                else  {
                    __main_tvwmain.ImageMode = Convert.ToBoolean("true".ToLower(cul));
                    __main_tvwmain.ShowLines = Convert.ToBoolean("true".ToLower(cul));
                    __main_tvwmain.Indent = 15;
                    __main_tvwmain.ImageIndex = 2;
                    __main_tvwmain.SelectedImageIndex = 0;
                    // Only category and duration modes group entries under parent nodes.
                    if (LCompareEqual(var__main_lsort, "1") || LCompareEqual(var__main_lsort, "2"))  {
                        var__main_i = "0";
                        final__main_i = __main_alfiles.Count - 1;
                        var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                        while (var__main_ioriginal__main_i <= final__main_i) {
                            var__main_sfound = "false";
                            // Field 0 of a grouped key is the group text and field 1 the title.
                            this.var__main_sfields = __main_alfiles[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul))].ToString().Split('\0'.ToString(cul).ToCharArray());
                            var__main_scat = ((string[])var__main_sfields)[0] ?? "";
                            var__main_stitle = ((string[])var__main_sfields)[1] ?? "";
                            // The special groups go to the holder nodes rather than the root list,
                            // so they end up last.
                            if (string.Compare(var__main_scat, "(Uncategorized)", true, cul).ToString(cul) == "0")  {
                                __main_ndnocat.AddNewNode(var__main_stitle);
                            }
                            else if (string.Compare(var__main_scat, "(Unknown Duration)", true, cul).ToString(cul) == "0")  {
                                __main_ndnodur.AddNewNode(var__main_stitle);
                            }
                            else if (__main_tvwmain.Count > 0)  {
                                var__main_k = "0";
                                final__main_k = __main_tvwmain.Count - 1;
                                var__main_koriginal__main_k = double.Parse(var__main_k, cul);
                                while (var__main_koriginal__main_k <= final__main_k) {
                                    __main_ndmain.Value = __main_tvwmain.GetNode((int)(var__main_k == "" ? 0 : double.Parse(var__main_k, cul)));
                                    if (string.Compare(var__main_scat, __main_ndmain.Text, true, cul).ToString(cul) == "0")  {
                                        __main_ndmain.AddNewNode(var__main_stitle);
                                        var__main_sfound = "true";
                                        break;
                                    }

                                    var__main_koriginal__main_k += 1;
                                    var__main_k = var__main_koriginal__main_k.ToString(cul);
                                }

                                // No matching group was found, so a new group node is created with
                                // the group image.
                                if (LCompareEqual(var__main_sfound, "false"))  {
                                    __main_ndmain.Value = __main_tvwmain.AddNewNode(var__main_scat);
                                    __main_ndmain.ImageIndex = 1;
                                    __main_ndmain.SelectedImageIndex = 1;
                                    __main_ndmain.AddNewNode(var__main_stitle);
                                }

                            }
                            else  {
                                __main_ndmain.Value = __main_tvwmain.AddNewNode(var__main_scat);
                                __main_ndmain.ImageIndex = 1;
                                __main_ndmain.SelectedImageIndex = 1;
                                __main_ndmain.AddNewNode(var__main_stitle);
                            }

                            var__main_ioriginal__main_i += 1;
                            var__main_i = var__main_ioriginal__main_i.ToString(cul);
                        }

                    }
                    else  {
                        // Title mode adds the whole key string as the node text, without splitting
                        // it.
                        var__main_i = "0";
                        final__main_i = __main_alfiles.Count - 1;
                        var__main_ioriginal__main_i = double.Parse(var__main_i, cul);
                        while (var__main_ioriginal__main_i <= final__main_i) {
                            __main_tvwmain.AddNewNode(__main_alfiles[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul))].ToString());
                            var__main_ioriginal__main_i += 1;
                            var__main_i = var__main_ioriginal__main_i.ToString(cul);
                        }

                    }

                    // The uncategorized holder is appended after the other groups, and the status
                    // gains a suffix such as ", 3 uncategorized".
                    if (__main_ndnocat.Count > 0)  {
                        __main_tvwmain.InsertNode(__main_tvwmain.Count, __main_ndnocat.Value);
                        var__main_dhtm = ", ";
                        var__main_suncats = __main_ndnocat.Count.ToString(cul);
                        var__main_suncats = var__main_dhtm + var__main_suncats + " " + "uncategorized";
                    }

                    // The unknown-duration part is added after any uncategorized part, giving for
                    // example "Found 12 file(s), 3 uncategorized, 2 of unknown duration.".
                    if (__main_ndnodur.Count > 0)  {
                        __main_tvwmain.InsertNode(__main_tvwmain.Count, __main_ndnodur.Value);
                        var__main_dhtm = var__main_suncats + ", ";
                        var__main_suncats = __main_ndnodur.Count.ToString(cul);
                        var__main_suncats = var__main_dhtm + var__main_suncats + " " + "of unknown duration";
                    }

                }

                // Play stays off until the user selects an item.
                __main_mnufileplay.Enabled = Convert.ToBoolean("false".ToLower(cul));
                // "0" shows the status as a plain span rather than in the italic category style.
                __main_statuswrite("Found " + __main_alfiles.Count.ToString(cul) + " " + "file(s)" + var__main_suncats + ".", "0");
                Cursor.Current = Convert.ToBoolean("false".ToLower(cul)) ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
                var__main_sfields = new String[0];
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_updatetree");
                return "";
            }
        }
        /// <summary>
        /// Copies the three current backlight values into the settings key as ACT, BattT and LDO,
        /// so __main_restoredim can write them back after playback. CreateSubKey runs before each
        /// read or write so a missing key does not fail.
        /// </summary>
        private string __main_savedim()  {
            string var__main_tacor;
            string var__main_tbattor;
            string var__main_ldoor;
            try  {
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_slight);
                var__main_tacor = __main_reg.GetInt(var__main_slight, "ACTimeout").ToString(cul);
                var__main_tbattor = __main_reg.GetInt(var__main_slight, "BatteryTimeout").ToString(cul);
                var__main_ldoor = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_slight, "LightDetectOn"));
                __main_reg.CreateSubKey("", var__main_ssf);
                __main_reg.SetDWordValue(var__main_ssf, "ACT", (int)(var__main_tacor == "" ? 0 : double.Parse(var__main_tacor, cul)));
                __main_reg.SetDWordValue(var__main_ssf, "BattT", (int)(var__main_tbattor == "" ? 0 : double.Parse(var__main_tbattor, cul)));
                __main_reg.SetDWordValue(var__main_ssf, "LDO", (int)(var__main_ldoor == "" ? 0 : double.Parse(var__main_ldoor, cul)));
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_savedim");
                return "";
            }
        }
        /// <summary>
        /// Writes the suspend timeouts saved as TAC and TBatt back under the power key. A missing
        /// value reads as "" and is written as 0.
        /// </summary>
        private string __main_restorenosleep()  {
            string var__main_tacord;
            string var__main_tbattord;
            try  {
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_ssf);
                var__main_tacord = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "TAC"));
                var__main_tbattord = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "TBatt"));
                __main_reg.RootKey(2147483650U);
                __main_reg.CreateSubKey("", var__main_spower);
                __main_reg.SetDWordValue(var__main_spower, "ACSuspendTimeout", (int)(var__main_tacord == "" ? 0 : double.Parse(var__main_tacord, cul)));
                __main_reg.SetDWordValue(var__main_spower, "BattSuspendTimeout", (int)(var__main_tbattord == "" ? 0 : double.Parse(var__main_tbattord, cul)));
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_restorenosleep");
                return "";
            }
        }
        /// <summary>
        /// Index 1 is the Options page.
        /// </summary>
        private string __main_mnufileoptions_click()  {
            try  {
                this.__main_tbsmain.SelectedIndex = 1;
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufileoptions_click");
                return "";
            }
        }
        /// <summary>
        /// Builds the page head shared by every browser page. It defines the styles for the "tit"
        /// and "cat" span classes and opens the body, which __main_shtmlfooter closes.
        /// </summary>
        private string __main_shtmlheader()  {
            string var__main_shtml = "";
            try  {
                 var__main_shtml = "<html>" + "\r" + "\n" + "<head>" + "\r" + "\n" + "<style type=" + '"' + "text/css" + '"' + ">" + "\r" + "\n";
                 var__main_shtml = var__main_shtml + "body" + " " + "{"+"font-size"+":"+"100%" + "}" + "\r" + "\n";
                 var__main_shtml = var__main_shtml + "span" + " " + "{"+"font-size"+":"+"0.85em" + "}" + "\r" + "\n";
                 var__main_shtml = var__main_shtml + "span.tit" + " " + "{"+"color"+":"+"#663399"+';'+"font-size"+":"+"1.20em"+';'+"font-weight"+":"+"bold" + "}" + "\r" + "\n";
                 var__main_shtml = var__main_shtml + "span.cat" + " " + "{"+"font-size"+":"+"0.85em"+';'+"font-style"+":"+"italic" + "}" + "\r" + "\n";
                 var__main_shtml = var__main_shtml + "</style>" + "\r" + "\n" + "</head>" + "\r" + "\n" + "<body>" + "\r" + "\n";
                 return var__main_shtml;
            }
            catch(Exception ex) {
                ShowError(ex, "__main_shtmlheader");
                return "";
            }
        }
        /// <summary>
        /// Reads ACT, BattT and LDO from the settings key and writes them back under the backlight
        /// key.
        /// </summary>
        private string __main_restoredim()  {
            string var__main_tacord;
            string var__main_tbattord;
            string var__main_ldord;
            try  {
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_ssf);
                var__main_tacord = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "ACT"));
                var__main_tbattord = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "BattT"));
                var__main_ldord = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "LDO"));
                __main_reg.CreateSubKey("", var__main_slight);
                __main_reg.SetDWordValue(var__main_slight, "ACTimeout", (int)(var__main_tacord == "" ? 0 : double.Parse(var__main_tacord, cul)));
                __main_reg.SetDWordValue(var__main_slight, "BatteryTimeout", (int)(var__main_tbattord == "" ? 0 : double.Parse(var__main_tbattord, cul)));
                __main_reg.SetDWordValue(var__main_slight, "LightDetectOn", (int)(var__main_ldord == "" ? 0 : double.Parse(var__main_ldord, cul)));
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_restoredim");
                return "";
            }
        }
        /// <summary>
        /// Returns llength characters starting at lstart (0-based). A length below 1 gives "", a
        /// negative start is moved to 0, a start at or past the end gives "", and the length is cut
        /// to what remains: smid("abcdef", "4", "10") gives "ef".
        /// </summary>
        private string __str_smid(string var__str_sstring, string var__str_lstart, string var__str_llength)  {
            string var__str_slen;
            try  {
                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) < 1) return "";

                if ((var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)) < 0)
                    var__str_lstart = "0";

                var__str_slen = var__str_sstring.Length.ToString(cul);
                if (LCompareEqual(var__str_slen, "0") || (var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)) >= (var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)))
                    return "";

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) > (var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - (var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)))
                    var__str_llength = ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) - (var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul))).ToString(cul);

                return this.Other.SubString(var__str_sstring, (int)(var__str_lstart == "" ? 0 : double.Parse(var__str_lstart, cul)), (int)(var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)));
            }
            catch(Exception ex) {
                ShowError(ex, "__str_smid");
                return "";
            }
        }
        /// <summary>
        /// Copies the two suspend timeouts from the power key into the settings key as TAC and
        /// TBatt, switching roots between the read and the write.
        /// </summary>
        private string __main_savenosleep()  {
            string var__main_tacord;
            string var__main_tbattord;
            try  {
                __main_reg.RootKey(2147483650U);
                __main_reg.CreateSubKey("", var__main_spower);
                var__main_tacord = __main_reg.GetInt(var__main_spower, "ACSuspendTimeout").ToString(cul);
                var__main_tbattord = __main_reg.GetInt(var__main_spower, "BattSuspendTimeout").ToString(cul);
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_ssf);
                __main_reg.SetDWordValue(var__main_ssf, "TAC", (int)(var__main_tacord == "" ? 0 : double.Parse(var__main_tacord, cul)));
                __main_reg.SetDWordValue(var__main_ssf, "TBatt", (int)(var__main_tbattord == "" ? 0 : double.Parse(var__main_tbattord, cul)));
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_savenosleep");
                return "";
            }
        }
        /// <summary>
        /// Unchecking removes the association. Checking creates it only when a player path is known
        /// and that file exists; otherwise nothing is written.
        /// </summary>
        private string __main_chkassoc_click()  {
            try  {
                if (__main_chkassoc.Checked.ToString(cul).ToLower(cul) == "false") {
                    __main_sbgassoc("0");
                }
                else if (var__main_ssbagene.Length > 0) {
                    if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, var__main_ssbagene)).ToString(cul).ToLower(cul) == "true")  {
                        __main_sbgassoc("1");
                    }

                }

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_chkassoc_click");
                return "";
            }
        }
        /// <summary>
        /// Closing the main form triggers its close handler and so saves settings. Without a main
        /// form the program is torn down directly.
        /// </summary>
        private string __main_mnufileexit_click()  {
            try  {
                if (this.mainForm != null) {
                    this.mainForm.Close();
                }
                else {
                    CloseProgram();
                }

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufileexit_click");
                return "";
            }
        }
        /// <summary>
        /// Returns the first llength characters. A negative length counts from the end:
        /// sleft("abcdef", "-2") keeps 4, "abcd". The length is clamped to 0..length, and an empty
        /// input returns "".
        /// </summary>
        private string __str_sleft(string var__str_sstring, string var__str_llength)  {
            string var__str_slen;
            try  {

                var__str_slen = var__str_sstring.Length.ToString(cul);
                if (LCompareEqual(var__str_slen, "0"))
                    return "";

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) < 0)
                    var__str_llength = ((var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)) + (var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul))).ToString(cul);

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) > (var__str_slen == "" ? 0 : double.Parse(var__str_slen, cul)))
                    var__str_llength = var__str_slen;

                if ((var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)) < 0)
                    var__str_llength = "0";

                return this.Other.SubString(var__str_sstring, 0, (int)(var__str_llength == "" ? 0 : double.Parse(var__str_llength, cul)));
            }
            catch(Exception ex) {
                ShowError(ex, "__str_sleft");
                return "";
            }
        }
        /// <summary>
        /// Builds the folder picker's contents once: OK and Cancel buttons at the bottom, a folder
        /// tree filling the rest, the two node wrappers, and the top-level folders under root "\".
        /// The flag set at the end stops later calls to __openfolder_show from building them again.
        /// </summary>
        private string __openfolder_initialize()  {

            Dbasic.EnhancedControls.CEnhancedButton _cmdok;
            Dbasic.EnhancedControls.CEnhancedButton _cmdcancel;
            try  {

                // Name of the picker form as it appears in htControls, used to find the buttons'
                // parent.
                string __cmdokparent = Dbasic.Other.FixRuntimeControlName(Dbasic.Other.UnfixModuleName(__openfolder_frmopenfolder.propName.Substring(1, __openfolder_frmopenfolder.propName.Length - 1))
						, "openfolder").ToLower(cul);
                _cmdok = new Dbasic.EnhancedControls.CEnhancedButton(this);
                _cmdok.name = "_" + Dbasic.Other.FixRuntimeControlName("cmdOK", "openfolder").ToLower(cul);
                ((Control)_cmdok).Left = 5;
                ((Control)_cmdok).Top = (int)((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 52 * scaleY) / fixY - 30);
                ((Control)_cmdok).Width = 75;
                ((Control)_cmdok).Height = 23;
                ((Control)_cmdok).Text = "&OK";
                ((Control)_cmdok).BackColor = Color.FromArgb(-2830136);
                ((Control)_cmdok).ForeColor = Color.Black;
                ((Control)htControls["_" + __cmdokparent]).Controls.Add((Control)_cmdok);
                // Removing first lets a repeat call replace the entry, since htControls.Add throws
                // on a duplicate key.
                htControls.Remove(_cmdok.name);
                htControls.Add(_cmdok.name, _cmdok);
                // Events are hooked only after the button is registered under its name.
                _cmdok.AddEvents();

                string __cmdcancelparent = Dbasic.Other.FixRuntimeControlName(Dbasic.Other.UnfixModuleName(__openfolder_frmopenfolder.propName.Substring(1, __openfolder_frmopenfolder.propName.Length - 1))
						, "openfolder").ToLower(cul);
                // Cancel is placed 80 units from the right edge, so with width 75 on a 240-wide
                // screen it spans 160 to 235.
                _cmdcancel = new Dbasic.EnhancedControls.CEnhancedButton(this);
                _cmdcancel.name = "_" + Dbasic.Other.FixRuntimeControlName("cmdCancel", "openfolder").ToLower(cul);
                ((Control)_cmdcancel).Left = (int)(System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / fixX - 80);
                ((Control)_cmdcancel).Top = (int)((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 52 * scaleY) / fixY - 30);
                ((Control)_cmdcancel).Width = 75;
                ((Control)_cmdcancel).Height = 23;
                ((Control)_cmdcancel).Text = "&Cancel";
                ((Control)_cmdcancel).BackColor = Color.FromArgb(-2830136);
                ((Control)_cmdcancel).ForeColor = Color.Black;
                ((Control)htControls["_" + __cmdcancelparent]).Controls.Add((Control)_cmdcancel);
                // Same remove-then-add step as for the OK button.
                htControls.Remove(_cmdcancel.name);
                htControls.Add(_cmdcancel.name, _cmdcancel);
                _cmdcancel.AddEvents();
                // Prefix added to every path built from the tree, since top-level nodes hold names
                // without a leading backslash.
                var__openfolder_root = "\\";
                if (htControls["__openfolder_tvwfolders"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__openfolder_tvwfolders"]);
                }

                // The tree starts at (5, 5) and leaves 10 units of width and 40 of height, so on
                // 240×320 it is 230×228 and ends just above the buttons.
                __openfolder_tvwfolders = new TreeView.TreeView((Control)CEnhancedObject.GetControlStringOrRef("openfolder", Dbasic.Other.UnfixModuleName(__openfolder_frmopenfolder.propName.Substring(1, __openfolder_frmopenfolder.propName.Length - 1)))
						, (int)(5 * fixX), (int)(5 * fixY), (int)((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width / fixX - 10) * fixX), (int)(((System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - 52 * scaleY) / fixY - 40) * fixY));
                htControls["__openfolder_tvwfolders"] = __openfolder_tvwfolders;
                CEnhancedObject.htShemotAzamim[__openfolder_tvwfolders] = "__openfolder_tvwfolders";
                // Clicks reach __openfolder_tvwfolders_afterselect through the shared dispatcher.
                __openfolder_tvwfolders.AfterSelect += new EventHandler(CEnhancedObject.MetapelEruim);
                __openfolder_tvwfolders.AddImage2((Image)__openfolder_imlfolderpics[0]);
                __openfolder_tvwfolders.AddImage2((Image)__openfolder_imlfolderpics[1]);
                __openfolder_tvwfolders.ImageMode = Convert.ToBoolean("true".ToLower(cul));
                // Image 0 marks a closed folder and image 1 the selected one.
                __openfolder_tvwfolders.ImageIndex = 0;
                __openfolder_tvwfolders.SelectedImageIndex = 1;
                if (htControls["__openfolder_node1"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__openfolder_node1"]);
                }

                // node1 is the target that new subfolders are added under, and node2 is the cursor
                // used to walk up the parents.
                __openfolder_node1 = new TreeView.Node();
                htControls["__openfolder_node1"] = __openfolder_node1;
                CEnhancedObject.htShemotAzamim[__openfolder_node1] = "__openfolder_node1";
                if (htControls["__openfolder_node2"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__openfolder_node2"]);
                }

                __openfolder_node2 = new TreeView.Node();
                htControls["__openfolder_node2"] = __openfolder_node2;
                CEnhancedObject.htShemotAzamim[__openfolder_node2] = "__openfolder_node2";
                // Fills the top level of the tree from the root folder.
                __openfolder_findfolders("\\", "tvwFolders");
                var__openfolder_needtoinitialize = "false";
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__openfolder_initialize");
                return "";
            }
        }
        /// <summary>
        /// Runs the context-menu item chosen on the tree by its text. Collapse and expand rebuild
        /// the menu and details through __main_tvwmain_afterselect. "Play and &amp;Exit" plays
        /// without waiting and closes the program, while "&amp;Play" waits for the player.
        /// </summary>
        private string __main_mnucon_click()  {
            try  {
                bool nextCase = false;
                string text = __main_mnucon.SelectedText;
                while (true) {
                    if (text == "&Collapse Rest") {
                        __main_tvwmain.CollapseAll();
                        __main_tvwmain_afterselect();
                        nextCase = true;
                    }
                    else if (text == "&Expand All") {
                        __main_tvwmain.ExpandAll();
                        __main_tvwmain_afterselect();
                        nextCase = true;
                    }
                    else if (text == "Play and &Exit") {
                        __main_sbgplay(var__main_lcur, "0");
                        nextCase = true;
                    }
                    else if (text == "&Play") {
                        __main_sbgplay(var__main_lcur, "1");
                        nextCase = true;
                    }

                    // Text that matches no item leaves the loop at once. Empty text is retried as
                    // "0", which also matches nothing.
                    if (nextCase || !(text == "")) break;
                    text = "0";
                }

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnucon_click");
                return "";
            }
        }
        /// <summary>
        /// The string passed is the name of the routine that receives the chosen path, looked up in
        /// htSubs when the picker closes.
        /// </summary>
        private string __main_cmdbrowse_click()  {
            try  {
                __openfolder_show("Main.AfterSelect");
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_cmdbrowse_click");
                return "";
            }
        }
        /// <summary>
        /// Handles a tree selection: it rebuilds the context menu and, for a file entry, shows its
        /// details page. Group nodes in grouped modes get only collapse and expand items and no
        /// page. For an entry, the key whose second-to-last field equals the node text gives the
        /// row index in its last field. That index is stored in var__main_lcur and used to render
        /// title, category, description and an optional cover image.
        /// </summary>
        private string __main_tvwmain_afterselect()  {
            string var__main_spath;
            string var__main_sbg1;
            string var__main_didx = "";
            string var__main_scat;
            string var__main_ssrch;
            string var__main_i;
            double step__main_i;
            double final__main_i;
            double var__main_ioriginal__main_i;
            try  {

                __main_mnufileplay.Enabled = Convert.ToBoolean("false".ToLower(cul));
                __main_flb.RemoveContextMenu((Control)CEnhancedObject.GetControlStringOrRef("main", __main_tvwmain.ControlRef));
                // Items are removed from last to first so the remaining indexes do not shift. With
                // 3 items it removes 2, 1 and 0, and with none the loop starts at -1 and does
                // nothing.
                var__main_ssrch = (__main_mnucon.Count - 1).ToString(cul);
                step__main_i = -1;
                final__main_i = 0;
                var__main_ioriginal__main_i = double.Parse(var__main_ssrch, cul);
                while (step__main_i > 0 ? var__main_ioriginal__main_i <= final__main_i : var__main_ioriginal__main_i >= final__main_i) {
                    __main_mnucon.RemoveItem((int)(var__main_ssrch == "" ? 0 : double.Parse(var__main_ssrch, cul)));
                    var__main_ioriginal__main_i += step__main_i;
                    var__main_ssrch = var__main_ioriginal__main_i.ToString(cul);
                }

                if (__main_alfiles.Count > 0)  {
                    // Only selections made by the user rebuild the menu and page.
                    if (this.__main_tvwmain.Action == "bymouse" || this.__main_tvwmain.Action == "bykeyboard") {
                        __main_ndmain.Value = this.__main_tvwmain.SelectedNode;
                        // Clicking a group node also expands it.
                        if (__main_ndmain.IsRoot.ToString(cul).ToLower(cul) == "true")
                            __main_ndmain.Expand();

                        if (LCompareEqual(var__main_lsort, "1") || LCompareEqual(var__main_lsort, "2"))  {
                            __main_mnucon.AddItem("&Collapse Rest");
                            __main_mnucon.AddItem("&Expand All");
                        }

                        // In grouped modes a group node gets the menu with collapse and expand
                        // only, and the method returns before any row lookup.
                        if (__main_ndmain.IsRoot.ToString(cul).ToLower(cul) == "true")  {
                            if (LCompareEqual(var__main_lsort, "1") || LCompareEqual(var__main_lsort, "2"))  {
                                __main_flb.AddContextMenu((Control)CEnhancedObject.GetControlStringOrRef("main", __main_tvwmain.ControlRef), __main_mnucon.Value);
                                return "";
                            }

                        }

                        // Play items appear only when a player path is known. A separator is added
                        // only when items already sit above it.
                        if (var__main_ssbagene.Length > 0)  {
                            __main_mnufileplay.Enabled = Convert.ToBoolean("true".ToLower(cul));
                            if (__main_mnucon.Count > 0) __main_mnucon.AddItem("-");

                            __main_mnucon.AddItem("Play and &Exit");
                            __main_mnucon.AddItem("&Play");
                        }

                        if (__main_mnucon.Count > 0) __main_flb.AddContextMenu((Control)CEnhancedObject.GetControlStringOrRef("main", __main_tvwmain.ControlRef), __main_mnucon.Value);

                        // Searches the keys from the end. Title-mode keys have two fields and
                        // grouped keys three, and the second-to-last is the title in both. With
                        // duplicate titles the last matching key wins.
                        var__main_ssrch = (__main_alfiles.Count - 1).ToString(cul);
                        step__main_i = -1;
                        final__main_i = 0;
                        var__main_ioriginal__main_i = double.Parse(var__main_ssrch, cul);
                        while (step__main_i > 0 ? var__main_ioriginal__main_i <= final__main_i : var__main_ioriginal__main_i >= final__main_i) {
                            this.var__main_sfields = __main_alfiles[(int)(var__main_ssrch == "" ? 0 : double.Parse(var__main_ssrch, cul))].ToString().Split('\0'.ToString(cul).ToCharArray());
                            if (((string[])var__main_sfields)[((Array)this.var__main_sfields).GetLength(0) - 2] == this.__main_tvwmain.SelectedText) {
                                break;
                            }

                            var__main_ioriginal__main_i += step__main_i;
                            var__main_ssrch = var__main_ioriginal__main_i.ToString(cul);
                        }

                        this.var__main_sfields = __main_alfiles[(int)(var__main_ssrch == "" ? 0 : double.Parse(var__main_ssrch, cul))].ToString()
							.Split('\0'.ToString(cul).ToCharArray());
                        // The last field of the key is the row index written by __main_sbgsort.
                        var__main_spath = ((string[])var__main_sfields)[(((Array)this.var__main_sfields).GetLength(0) - 1)];
                        var__main_i = var__main_spath == null ? "" : var__main_spath;
                        this.var__main_lcur = var__main_i;
                        var__main_sbg1 = ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 1];
                        // The cover image is added only when the bitmap from column 1 exists.
                        if (System.IO.File.Exists(System.IO.Path.Combine(b4pdir, var__main_sbg1 == null ? "" : var__main_sbg1)).ToString(cul).ToLower(cul) == "true")  {
                            if ((var__main_sbg1 = ((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 1]) != null) {
                                var__main_scat = var__main_sbg1;
                            }
                            else {
                                var__main_scat = "";
                            }

                            // Spaces become %20 so the path works inside a file URL.
                            var__main_didx = var__main_scat.Replace(Convert.ToChar(32).ToString(), "%20");
                             var__main_didx = "<img src=" + '"' + "file://localhost/" + var__main_didx + '"' + " align=" + '"' + "left" + '"' + " hspace=" + '"' + "8" + '"' + " alt=" + '"' + "Cover Art" + '"' +
											" height=" + '"' + "35%" + '"' + " width=" + '"' + "35%" + '"' + ">" + "\r" + "\n";
                        }

                        // The page is assembled from the header, the optional image, the title,
                        // category and description spans, and the footer.
                        var__main_didx = __main_shtmlheader() + var__main_didx;
                         var__main_didx = var__main_didx + __main_shtmlctit(((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 2]) + "<br />" + "\r" + "\n";
                         var__main_didx = var__main_didx + __main_shtmlccat(((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 3]) + "<br />" + "\r" + "\n";
                        var__main_didx = var__main_didx + __main_shtmlcspan(((string[,])var__main_sbg)[(int)(var__main_i == "" ? 0 : double.Parse(var__main_i, cul)), 5]);
                        var__main_didx = var__main_didx + __main_shtmlfooter();
                        __main_wbmain.DocumentText = var__main_didx;
                    }

                }

                // Focus goes back to the tree after the browser content changes.
                __main_tvwmain.Focus();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_tvwmain_afterselect");
                return "";
            }
        }
        /// <summary>
        /// Creates the shared registry object and reads the saved settings, then clamps each one to
        /// its range. Sort and tab must be 0..2, the options 0..1, and the height must lie above 0
        /// and at most the first panel's height minus 65, or it falls back to a third of that
        /// height. A non-numeric value makes double.Parse throw; ShowError reports it and the
        /// remaining settings are not applied.
        /// </summary>
        private string __main_loadsettings()  {
            try  {
                if (htControls["__main_reg"] != null) {
                    CEnhancedObject.htShemotAzamim.Remove(htControls["__main_reg"]);

                }

                // __main_reg is created here, so every registry routine depends on this having run
                // first.
                __main_reg = new Registry.Registry();
                htControls["__main_reg"] = __main_reg;
                CEnhancedObject.htShemotAzamim[__main_reg] = "__main_reg";
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_ssf);
                // The work path is read as a string and validated afterwards by __main_updatework.
                var__main_swork = __main_reg.GetString(var__main_ssf, "WorkPath");
                var__main_lsort = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "Sort"));
                var__main_ltab = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "LastTab"));
                var__main_lheight = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "LastHeight"));
                var__main_lnosleep = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "NoSleep"));
                var__main_ldim = this.Other.GetStringFromObject(__main_reg.GetValue(var__main_ssf, "Dim"));

                // An empty value parses as 0 and stays "". The string is kept as it is, and later
                // tests treat it as "0" through CompareEqual and the empty-string checks.
                if ((var__main_lsort == "" ? 0 : double.Parse(var__main_lsort, cul)) < 0 || (var__main_lsort == "" ? 0 : double.Parse(var__main_lsort, cul)) > 2) var__main_lsort = "0";
                
                if ((var__main_ltab == "" ? 0 : double.Parse(var__main_ltab, cul)) < 0 || (var__main_ltab == "" ? 0 : double.Parse(var__main_ltab, cul)) > 2) var__main_ltab = "0";
                
                // This runs before __main_init_gui resizes the panel, so it uses the designed
                // height of 270: the cap is 205 and the fallback 90.
                if ((var__main_lheight == "" ? 0 : double.Parse(var__main_lheight, cul)) <= 0 || (var__main_lheight == "" ? 0 : double.Parse(var__main_lheight, cul)) > (((Control)__main_pnlmain1).Height / fixY) - 65) var__main_lheight = ((((Control)__main_pnlmain1).Height / fixY) / 3).ToString(cul);
                
                if ((var__main_lnosleep == "" ? 0 : double.Parse(var__main_lnosleep, cul)) < 0 || (var__main_lnosleep == "" ? 0 : double.Parse(var__main_lnosleep, cul)) > 1) var__main_lnosleep = "0";
                if ((var__main_ldim == "" ? 0 : double.Parse(var__main_ldim, cul)) < 0 || (var__main_ldim == "" ? 0 : double.Parse(var__main_ldim, cul)) > 1) var__main_ldim = "0";

                // Validates the loaded work path and shows it in the text box.
                __main_updatework(var__main_swork);
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_loadsettings");
                return "";
            }
        }
        /// <summary>
        /// Writes the current settings into the settings key. The tree height is stored in unscaled
        /// units to match how it is read. The registry object is disposed at the end, so no other
        /// registry routine may run after this.
        /// </summary>
        private string __main_savesettings()  {
            try  {
                __main_reg.RootKey(2147483649U);
                __main_reg.CreateSubKey("", var__main_ssf);
                __main_reg.SetStringValue(var__main_ssf, "WorkPath", var__main_swork);
                __main_reg.SetDWordValue(var__main_ssf, "Sort", (int)(var__main_lsort == "" ? 0 : double.Parse(var__main_lsort, cul)));
                __main_reg.SetDWordValue(var__main_ssf, "LastTab", __main_tbsmain.SelectedIndex);
                // Stores the height the user left the tree at, which becomes the starting height
                // on the next run.
                __main_reg.SetDWordValue(var__main_ssf, "LastHeight", (int)(__main_tvwmain.Height / fixY));
                __main_reg.SetDWordValue(var__main_ssf, "NoSleep", (int)(var__main_lnosleep == "" ? 0 : double.Parse(var__main_lnosleep, cul)));
                __main_reg.SetDWordValue(var__main_ssf, "Dim", (int)(var__main_ldim == "" ? 0 : double.Parse(var__main_ldim, cul)));
                if (__main_reg != null)
                        if (__main_reg is IDisposable)
                            ((IDisposable)__main_reg).Dispose();

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_savesettings");
                return "";
            }
        }
        /// <summary>
        /// Runs when the folder picker closes. After Cancel it only resets the flag. Otherwise it
        /// builds the selected folder's path by walking the parents and passes root + path to the
        /// del1 stored in htSubs under the name derived from var__openfolder_returnto.
        /// </summary>
        private string __openfolder_frmopenfolder_close()  {

            try  {

                // The flag is reset so the next time the picker opens, an OK close is not mistaken
                // for a cancel.
                if (LCompareEqual(var__openfolder_lcancclicked, "1")) {
                    this.var__openfolder_lcancclicked = "0";
                    return "";
                }

                // Walking up from the selected node gives "A\B\" for B under A. With no selection
                // the path stays empty and the callback receives the root alone.
                __openfolder_node2.Value = __openfolder_tvwfolders.SelectedNode;
                while (!Object.ReferenceEquals(__openfolder_node2.Value, null)) {
                    var__openfolder_spath = __openfolder_node2.Text + Convert.ToChar(92) + var__openfolder_spath;
                    __openfolder_node2.Value = __openfolder_node2.Parent;
                }

				((del1)htSubs["_" + Dbasic.Other.FixRuntimeControlName(var__openfolder_returnto, "openfolder").ToLower(cul)])(var__openfolder_root + var__openfolder_spath);
                
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__openfolder_frmopenfolder_close");
                return "";
            }
        }
        /// <summary>
        /// Shows a status message as the whole browser page. bitalic "0" uses the plain span, which
        /// is not encoded; any other value uses the italic "cat" span, which is. Messages are
        /// pumped until the browser is no longer busy, both before and after setting the page, so
        /// the text is visible before the caller continues with long work.
        /// </summary>
        private string __main_statuswrite(string var__main_stext, string var__main_bitalic)  {
            string var__main_s;
            bool var__main_bwait;
            try  {
                var__main_s = __main_shtmlheader();
                if (LCompareEqual(var__main_bitalic, "0")) {
                    var__main_s += __main_shtmlcspan(var__main_stext);
                }
                else {
                    var__main_s += __main_shtmlccat(var__main_stext);
                }

                var__main_s += __main_shtmlfooter();
                // Replacing the page while a load is still running could lose the new text, so
                // this waits for the browser to go idle first.
                do {
                    System.Windows.Forms.Application.DoEvents();
                    var__main_bwait = __main_wbmain.IsBusy;
                } while (var__main_bwait.ToString(cul).ToLower(cul) != "false");

                // The second wait lets the page actually render before control returns to a busy
                // caller.
                __main_wbmain.DocumentText = var__main_s;
                do {
                    System.Windows.Forms.Application.DoEvents();
                    var__main_bwait = __main_wbmain.IsBusy;
                } while (var__main_bwait.ToString(cul).ToLower(cul) != "false");

                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_statuswrite");
                return "";
            }
        }
        /// <summary>
        /// Radio-group update for mode "2", followed by a rebuild of the tree.
        /// </summary>
        private string __main_mnufilesortduration_click()  {
            try  {
                __main_mnufilesortcategory.Checked = Convert.ToBoolean("false".ToLower(cul));
                __main_mnufilesortduration.Checked = Convert.ToBoolean("true".ToLower(cul));
                __main_mnufilesortname.Checked = Convert.ToBoolean("false".ToLower(cul));
                var__main_lsort = "2";

                __main_updatetree();
                return "";
            }
            catch(Exception ex) {
                ShowError(ex, "__main_mnufilesortduration_click");
                return "";
            }
        }
        /// <summary>
        /// Closes the body and html elements opened by __main_shtmlheader.
        /// </summary>
        private string __main_shtmlfooter()  {
            string var__main_shtml = "";
            try  {
                 var__main_shtml = "" + "\r" + "\n" + "</body>" + "\r" + "\n" + "</html>";
                 return var__main_shtml;
            }
            catch(Exception ex) {
                ShowError(ex, "__main_shtmlfooter");
                return "";
            }
        }
        /// <summary>
        /// Runs a program and waits for it to exit, using reflection-style calls through the Door
        /// library. A Process object is created by type name, its StartInfo gets the file name and
        /// arguments, and Start, WaitForExit and Close run in order. The UI thread is blocked for
        /// the whole run.
        /// </summary>
        private string __main_shellandwait(string var__main_sfile, string var__main_sargs) {
			try {
				if (htControls["__main_obj"] != null) {
					CEnhancedObject.htShemotAzamim.Remove(htControls["__main_obj"]);

				}

				__main_obj = new Door.Object(Convert.ToBoolean("false".ToLower(cul)));
				htControls["__main_obj"] = __main_obj;
				CEnhancedObject.htShemotAzamim[__main_obj] = "__main_obj";
				__main_obj.CreateNew("System.Diagnostics.Process" + Door.Object.System_NS);
				if (htControls["__main_startinfo"] != null) {
					CEnhancedObject.htShemotAzamim.Remove(htControls["__main_startinfo"]);
				}

				__main_startinfo = new Door.Object(Convert.ToBoolean("false".ToLower(cul)));
				htControls["__main_startinfo"] = __main_startinfo;
				CEnhancedObject.htShemotAzamim[__main_startinfo] = "__main_startinfo";
				// The StartInfo object is wrapped separately so its properties can be set before
				// Start.
				__main_startinfo.Value = __main_obj.GetProperty("StartInfo");
				__main_startinfo.SetProperty("FileName", var__main_sfile);
				__main_startinfo.SetProperty("Arguments", var__main_sargs);
				__main_obj.RunMethod("Start");
				// WaitForExit returns only when the started program ends.
				__main_obj.RunMethod("WaitForExit"); __main_obj.RunMethod("Close");
				if (__main_obj != null)
					if (__main_obj is IDisposable)
						((IDisposable)__main_obj).Dispose();
				if (__main_startinfo != null)
					if (__main_startinfo is IDisposable)
						((IDisposable)__main_startinfo).Dispose();
				return "";
			}
			catch (Exception ex) {
				ShowError(ex, "__main_shellandwait");
				return "";
			}
		}
        /// <summary>
        /// Lists the subfolders of a path and adds them to the tree, either at the root when the
        /// node name is "tvwFolders" or under the node object registered under the name derived
        /// from the argument. Each result has its first len characters cut, so for a searched path
        /// "\A\" a result "\A\B" leaves "B". The target is expanded afterwards so the new entries
        /// show.
        /// </summary>
        private String __openfolder_findfolders(String var__openfolder_path,String var__openfolder_node )
	{
		string var__openfolder_sbase;
		string var__openfolder_rpath;
		string var__openfolder_len;
		string var__openfolder_i;
		double final__openfolder_i;
		double var__openfolder_ioriginal__openfolder_i;
		try{
			System.Windows.Forms.Cursor.Current = Convert.ToBoolean("true".ToLower(cul)) ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
			__openfolder_al1.Clear();
			// DirSearch fills the list registered under the given name with the folder paths
			// found.
			this.Other.DirSearch("__openfolder_al1", var__openfolder_path, "*").ToString(cul);
            
			var__openfolder_len = var__openfolder_path.Length.ToString(cul);

			var__openfolder_i = "0";
			final__openfolder_i = __openfolder_al1.Count - 1;
			var__openfolder_ioriginal__openfolder_i = double.Parse(var__openfolder_i,cul);
			while(var__openfolder_ioriginal__openfolder_i <= final__openfolder_i)
			{
				var__openfolder_sbase = __openfolder_al1[(int)(var__openfolder_i == "" ? 0 : double.Parse(var__openfolder_i,cul))].ToString();
				// Cuts off the searched path's length, leaving the part that follows it.
				var__openfolder_rpath = this.Other.SubString(var__openfolder_sbase, (int)(var__openfolder_len == "" ? 0 : double.Parse(var__openfolder_len,cul)), (int)(var__openfolder_sbase.Length - (var__openfolder_len == "" ? 0 : double.Parse(var__openfolder_len,cul))));

                // The literal "tvwFolders" selects the tree root as the target; any other name is
                // treated as a node name.
                if (LCompareEqual(var__openfolder_node, "tvwFolders"))
                {
                    __openfolder_tvwfolders.AddNewNode(var__openfolder_rpath);
                }
                else
                {
                    ((TreeView.Node)htControls["_" + Dbasic.Other.FixRuntimeControlName(var__openfolder_node, "openfolder").ToLower(cul)]).AddNewNode(var__openfolder_rpath);
                }
				var__openfolder_ioriginal__openfolder_i += 1;
				var__openfolder_i = var__openfolder_ioriginal__openfolder_i.ToString(cul);
			}

            // The tree root expands everything, while a node target expands only that node.
            if (LCompareEqual(var__openfolder_node, "tvwFolders"))
            {
                __openfolder_tvwfolders.ExpandAll();
            }
            else
            {
                ((TreeView.Node)htControls["_" + Dbasic.Other.FixRuntimeControlName(var__openfolder_node, "openfolder").ToLower(cul)]).Expand();
            }
                
            System.Windows.Forms.Cursor.Current = Convert.ToBoolean("false".ToLower(cul)) ? System.Windows.Forms.Cursors.WaitCursor : System.Windows.Forms.Cursors.Default;
			return "";
		}
		catch(Exception ex) {
			ShowError(ex,"__openfolder_findfolders");
			return "";}

	}
    /// <summary>
    /// One-time setup called first by the constructor. It registers every routine in htSubs by name
    /// with the delegate type for its argument count, then creates the two forms, their panels,
    /// controls, image lists and menus and registers each in htControls. Both tables use Add, which
    /// throws on duplicate keys, so this must run only once.
    /// </summary>
    private void initialize()
	{
		// Each routine is wrapped in the delegate matching its number of string arguments, so a
		// caller casts the entry to that type before invoking it.
		htSubs.Add("__openfolder_findfolders",new del2(__openfolder_findfolders));htSubs.Add("__main_shellandwait",new del2(__main_shellandwait));htSubs.Add("__main_shtmlfooter",new del0(__main_shtmlfooter));htSubs.Add("__main_mnufilesortduration_click",new del0(__main_mnufilesortduration_click));htSubs.Add("__main_statuswrite",new del2(__main_statuswrite));htSubs.Add("__openfolder_frmopenfolder_close",new del0(__openfolder_frmopenfolder_close));htSubs.Add("__main_savesettings",new del0(__main_savesettings));htSubs.Add("__main_loadsettings",new del0(__main_loadsettings));htSubs.Add("__main_tvwmain_afterselect",new del0(__main_tvwmain_afterselect));htSubs.Add("__main_cmdbrowse_click",new del0(__main_cmdbrowse_click));htSubs.Add("__main_mnucon_click",new del0(__main_mnucon_click));htSubs.Add("__openfolder_initialize",new del0(__openfolder_initialize));htSubs.Add("__str_sleft",new del2(__str_sleft));htSubs.Add("__main_mnufileexit_click",new del0(__main_mnufileexit_click));htSubs.Add("__main_chkassoc_click",new del0(__main_chkassoc_click));htSubs.Add("__main_savenosleep",new del0(__main_savenosleep));htSubs.Add("__str_smid",new del3(__str_smid));htSubs.Add("__main_restoredim",new del0(__main_restoredim));htSubs.Add("__main_shtmlheader",new del0(__main_shtmlheader));htSubs.Add("__main_mnufileoptions_click",new del0(__main_mnufileoptions_click));htSubs.Add("__main_restorenosleep",new del0(__main_restorenosleep));htSubs.Add("__main_savedim",new del0(__main_savedim));htSubs.Add("__main_updatetree",new del0(__main_updatetree));htSubs.Add("__main_frmmain_close",new del0(__main_frmmain_close));htSubs.Add("__main_mnufileplayrandom_click",new del0(__main_mnufileplayrandom_click));htSubs.Add("__main_updatesbagen",new del0(__main_updatesbagen));htSubs.Add("__main_sbgassoc",new del1(__main_sbgassoc));htSubs.Add("__main_shtmlcspan",new del1(__main_shtmlcspan));htSubs.Add("__openfolder_show",new del1(__openfolder_show));htSubs.Add("__main_mnufileplay_click",new del0(__main_mnufileplay_click));htSubs.Add("__main_mnufilesortname_click",new del0(__main_mnufilesortname_click));htSubs.Add("__main_updatework",new del1(__main_updatework));htSubs.Add("__main_init_gui",new del0(__main_init_gui));htSubs.Add("__str_sreverse",new del1(__str_sreverse));htSubs.Add("__main_chkdim_click",new del0(__main_chkdim_click));htSubs.Add("__main_chknosleep_click",new del0(__main_chknosleep_click));htSubs.Add("__main_sbgsort",new del0(__main_sbgsort));htSubs.Add("__main_afterselect",new del1(__main_afterselect));htSubs.Add("__main_sbg2tree",new del0(__main_sbg2tree));htSubs.Add("__openfolder_tvwfolders_afterselect",new del0(__openfolder_tvwfolders_afterselect));htSubs.Add("__openfolder_cmdok_click",new del0(__openfolder_cmdok_click));htSubs.Add("__openfolder_cmdcancel_click",new del0(__openfolder_cmdcancel_click));htSubs.Add("__main_sbgplay",new del2(__main_sbgplay));htSubs.Add("__main_mnufilesortcategory_click",new del0(__main_mnufilesortcategory_click));htSubs.Add("__main_mnuhelpabout_click",new del0(__main_mnuhelpabout_click));htSubs.Add("__str_sright",new del2(__str_sright));htSubs.Add("__main_app_start",new del0(__main_app_start));htSubs.Add("__main_shtmlctit",new del1(__main_shtmlctit));htSubs.Add("__main_shtmlccat",new del1(__main_shtmlccat));
        // The folder picker form is created here, but its contents wait for
        // __openfolder_initialize.
        __openfolder_frmopenfolder = new Dbasic.EnhancedControls.CEnhancedForm(this);
        __openfolder_frmopenfolder.name = "__openfolder_frmopenfolder";
        ((Control)__openfolder_frmopenfolder).Text = "Select Folder";
        ((Control)__openfolder_frmopenfolder).BackColor = Color.FromArgb(-2302756);
        // Paints the form background in its back colour.
        __openfolder_frmopenfolder.graphics.FillRectangle(new SolidBrush(((Control)__openfolder_frmopenfolder).BackColor), 0, 0, ((Control)__openfolder_frmopenfolder).Width, ((Control)__openfolder_frmopenfolder).Height);
        __openfolder_frmopenfolder.AddEvents();
        htControls.Add("__openfolder_frmopenfolder", __openfolder_frmopenfolder);
// List that __openfolder_findfolders fills by name through DirSearch.
__openfolder_al1 = new System.Collections.ArrayList();
htControls.Add("__openfolder_al1", __openfolder_al1);
__openfolder_imlfolderpics = new System.Collections.ArrayList();
// The two folder images are read from embedded resources by name, in the order the folder tree's
// image indexes expect.
__openfolder_imlfolderpics.Add(this.Other.GetBitmapFromResource("b4p.Folder.bmp"));
__openfolder_imlfolderpics.Add(this.Other.GetBitmapFromResource("b4p.openFolder.bmp")); htControls.Add("__openfolder_imlfolderpics", __openfolder_imlfolderpics);
        // The main form holds the three panels that later become tab pages.
        __main_frmmain = new Dbasic.EnhancedControls.CEnhancedForm(this);
        __main_frmmain.name = "__main_frmmain";
        ((Control)__main_frmmain).Text = "I-Doser Catalog";
        ((Control)__main_frmmain).BackColor = Color.FromArgb(-4144960);
        __main_frmmain.graphics.FillRectangle(new SolidBrush(((Control)__main_frmmain).BackColor), 0, 0, ((Control)__main_frmmain).Width, ((Control)__main_frmmain).Height);
        __main_frmmain.AddEvents();
        htControls.Add("__main_frmmain", __main_frmmain);
// The designed position and size of the panels are replaced when __main_init_gui sizes them and
// adds them to the tab control.
__main_pnlmain2 = new Dbasic.EnhancedControls.CEnhancedPanel(this);
        __main_pnlmain2.name = "__main_pnlmain2";
        ((Control)__main_pnlmain2).Left = 95;
        ((Control)__main_pnlmain2).Top = 215;
        ((Control)__main_pnlmain2).Width = 240;
        ((Control)__main_pnlmain2).Height = 270;
        ((Control)__main_pnlmain2).BackColor = Color.FromArgb(-131107);
        ((Control)__main_pnlmain2).Enabled = true;
        ((Control)__main_pnlmain2).Visible = true;
        __main_pnlmain2.AddEvents();
        ((Control)__main_frmmain).Controls.Add((Control)__main_pnlmain2);
        htControls.Add("__main_pnlmain2", __main_pnlmain2);
// The dimming option's state is set from the loaded settings in __main_init_gui.
__main_chkdim = new Dbasic.EnhancedControls.CEnhancedCheckBox(this);
        __main_chkdim.name = "__main_chkdim";
        ((Control)__main_chkdim).Left = 5;
        ((Control)__main_chkdim).Top = 140;
        ((Control)__main_chkdim).Width = 230;
        ((Control)__main_chkdim).Height = 25;
        ((Control)__main_chkdim).Text = "&Dim screen during playback";
        ((Control)__main_chkdim).BackColor = Color.FromArgb(-131107);
        ((Control)__main_chkdim).ForeColor = Color.FromArgb(-16777216);
        ((Control)__main_chkdim).Enabled = true;
        ((Control)__main_chkdim).Visible = true;
        __main_chkdim.Checked = false;
        ((Control)__main_chkdim).Font = new System.Drawing.Font(((Control)__main_chkdim).Font.Name, 9f, ((Control)__main_chkdim).Font.Style);
        __main_chkdim.AddEvents();
        ((Control)__main_pnlmain2).Controls.Add((Control)__main_chkdim);
        htControls.Add("__main_chkdim", __main_chkdim);
// The no-sleep option's state is set from the loaded settings in __main_init_gui.
__main_chknosleep = new Dbasic.EnhancedControls.CEnhancedCheckBox(this);
        __main_chknosleep.name = "__main_chknosleep";
        ((Control)__main_chknosleep).Left = 5;
        ((Control)__main_chknosleep).Top = 110;
        ((Control)__main_chknosleep).Width = 230;
        ((Control)__main_chknosleep).Height = 25;
        ((Control)__main_chknosleep).Text = "No device &sleep during playback";
        ((Control)__main_chknosleep).BackColor = Color.FromArgb(-131107);
        ((Control)__main_chknosleep).ForeColor = Color.FromArgb(-16777216);
        ((Control)__main_chknosleep).Enabled = true;
        ((Control)__main_chknosleep).Visible = true;
        __main_chknosleep.Checked = false;
        ((Control)__main_chknosleep).Font = new System.Drawing.Font(((Control)__main_chknosleep).Font.Name, 9f, ((Control)__main_chknosleep).Font.Style);
        __main_chknosleep.AddEvents();
        ((Control)__main_pnlmain2).Controls.Add((Control)__main_chknosleep);
        htControls.Add("__main_chknosleep", __main_chknosleep);
__main_pnlmain3 = new Dbasic.EnhancedControls.CEnhancedPanel(this);
        __main_pnlmain3.name = "__main_pnlmain3";
        ((Control)__main_pnlmain3).Left = 0;
        ((Control)__main_pnlmain3).Top = 0;
        ((Control)__main_pnlmain3).Width = 240;
        ((Control)__main_pnlmain3).Height = 270;
        ((Control)__main_pnlmain3).BackColor = Color.FromArgb(-131107);
        ((Control)__main_pnlmain3).Enabled = true;
        ((Control)__main_pnlmain3).Visible = true;
        __main_pnlmain3.AddEvents();
        ((Control)__main_frmmain).Controls.Add((Control)__main_pnlmain3);
        htControls.Add("__main_pnlmain3", __main_pnlmain3);
// Starts disabled. __main_updatesbagen enables it only when a player path is found.
__main_chkassoc = new Dbasic.EnhancedControls.CEnhancedCheckBox(this);
        __main_chkassoc.name = "__main_chkassoc";
        ((Control)__main_chkassoc).Left = 5;
        ((Control)__main_chkassoc).Top = 80;
        ((Control)__main_chkassoc).Width = 230;
        ((Control)__main_chkassoc).Height = 25;
        ((Control)__main_chkassoc).Text = "&Associate SBG files with SBaGen";
        ((Control)__main_chkassoc).BackColor = Color.FromArgb(-131107);
        ((Control)__main_chkassoc).ForeColor = Color.FromArgb(-16777216);
        ((Control)__main_chkassoc).Enabled = false;
        ((Control)__main_chkassoc).Visible = true;
        __main_chkassoc.Checked = false;
        ((Control)__main_chkassoc).Font = new System.Drawing.Font(((Control)__main_chkassoc).Font.Name, 9f, ((Control)__main_chkassoc).Font.Style);
        __main_chkassoc.AddEvents();
        ((Control)__main_pnlmain2).Controls.Add((Control)__main_chkassoc);
        htControls.Add("__main_chkassoc", __main_chkassoc);
// Caption for the work folder box on the Options page.
__main_lblwork = new Dbasic.EnhancedControls.CEnhancedLabel(this);
        __main_lblwork.name = "__main_lblwork";
        __main_lblwork.Left = 40;
        __main_lblwork.Top = 20;
        __main_lblwork.Width = 165;
        __main_lblwork.Height = 20;
        __main_lblwork.Text = "Work folder:";
        __main_lblwork.BackColor = Color.FromArgb(-131107);
        __main_lblwork.ForeColor = Color.FromArgb(-16777216);
        __main_lblwork.Enabled = true;
        __main_lblwork.Visible = true;
        __main_lblwork.Transparent = false;
        __main_lblwork.Font = new System.Drawing.Font(__main_lblwork.Font.Name, 9f, __main_lblwork.Font.Style);
        ((Control)__main_pnlmain2).Controls.Add((Control)__main_lblwork);
        htControls.Add("__main_lblwork", __main_lblwork);
// The first panel holds the splitter, the tree and the browser created in __main_init_gui.
__main_pnlmain1 = new Dbasic.EnhancedControls.CEnhancedPanel(this);
        __main_pnlmain1.name = "__main_pnlmain1";
        ((Control)__main_pnlmain1).Left = 70;
        ((Control)__main_pnlmain1).Top = 240;
        ((Control)__main_pnlmain1).Width = 240;
        ((Control)__main_pnlmain1).Height = 270;
        ((Control)__main_pnlmain1).BackColor = Color.FromArgb(-131107);
        ((Control)__main_pnlmain1).Enabled = true;
        ((Control)__main_pnlmain1).Visible = true;
        __main_pnlmain1.AddEvents();
        ((Control)__main_frmmain).Controls.Add((Control)__main_pnlmain1);
        htControls.Add("__main_pnlmain1", __main_pnlmain1);
// Three tree images in index order 0, 1, 2, used for the selected item, group nodes and plain
// items.
__main_imltree = new System.Collections.ArrayList();
__main_imltree.Add(this.Other.GetBitmapFromResource("b4p.MB1.bmp"));
__main_imltree.Add(this.Other.GetBitmapFromResource("b4p.MB2.bmp"));
__main_imltree.Add(this.Other.GetBitmapFromResource("b4p.MB3.bmp")); htControls.Add("__main_imltree", __main_imltree);
// Shared list reused for file searches and sort keys, registered by name so that FileSearch can
// fill it.
__main_alfiles = new System.Collections.ArrayList();
htControls.Add("__main_alfiles", __main_alfiles);
// The browse button opens the folder picker through __main_cmdbrowse_click.
__main_cmdbrowse = new Dbasic.EnhancedControls.CEnhancedButton(this);
        __main_cmdbrowse.name = "__main_cmdbrowse";
        ((Control)__main_cmdbrowse).Left = 5;
        ((Control)__main_cmdbrowse).Top = 45;
        ((Control)__main_cmdbrowse).Width = 30;
        ((Control)__main_cmdbrowse).Height = 20;
        ((Control)__main_cmdbrowse).Text = "...";
        ((Control)__main_cmdbrowse).BackColor = Color.FromArgb(-2830136);
        ((Control)__main_cmdbrowse).ForeColor = Color.FromArgb(-16777216);
        ((Control)__main_cmdbrowse).Enabled = true;
        ((Control)__main_cmdbrowse).Visible = true;
        ((Control)__main_cmdbrowse).Font = new System.Drawing.Font(((Control)__main_cmdbrowse).Font.Name, 12f, ((Control)__main_cmdbrowse).Font.Style);
        __main_cmdbrowse.AddEvents();
        ((Control)__main_pnlmain2).Controls.Add((Control)__main_cmdbrowse);
        htControls.Add("__main_cmdbrowse", __main_cmdbrowse);
// Shows the current work folder. It is made read-only at run time, so only the picker changes it.
__main_txtworkpath = new Dbasic.EnhancedControls.CEnhancedTextBox(this);
        __main_txtworkpath.name = "__main_txtworkpath";
        ((Control)__main_txtworkpath).Left = 40;
        ((Control)__main_txtworkpath).Top = 45;
        ((Control)__main_txtworkpath).Width = 195;
        ((Control)__main_txtworkpath).Text = "";
        ((Control)__main_txtworkpath).BackColor = Color.FromArgb(-1);
        ((Control)__main_txtworkpath).ForeColor = Color.FromArgb(-16777216);
        ((Control)__main_txtworkpath).Enabled = true;
        ((Control)__main_txtworkpath).Visible = true;
        ((Control)__main_txtworkpath).Height = 20;
        ((Control)__main_txtworkpath).Font = new System.Drawing.Font(((Control)__main_txtworkpath).Font.Name, 8f, ((Control)__main_txtworkpath).Font.Style);
        __main_txtworkpath.multiline = false;
        __main_txtworkpath.AddEvents();
        ((Control)__main_pnlmain2).Controls.Add((Control)__main_txtworkpath);
        htControls.Add("__main_txtworkpath", __main_txtworkpath);
// This default text stays when Readme.txt is empty.
__main_txtabout = new Dbasic.EnhancedControls.CEnhancedTextBox(this);
        __main_txtabout.name = "__main_txtabout";
        ((Control)__main_txtabout).Left = 5;
        ((Control)__main_txtabout).Top = 70;
        ((Control)__main_txtabout).Width = 230;
        ((Control)__main_txtabout).Text = "( Unable to load Readme.txt )";
        ((Control)__main_txtabout).BackColor = Color.FromArgb(-1);
        ((Control)__main_txtabout).ForeColor = Color.FromArgb(-16777216);
        ((Control)__main_txtabout).Enabled = true;
        ((Control)__main_txtabout).Visible = true;
        ((Control)__main_txtabout).Height = 165;
        ((Control)__main_txtabout).Font = new System.Drawing.Font(((Control)__main_txtabout).Font.Name, 8f, ((Control)__main_txtabout).Font.Style);
        __main_txtabout.multiline = true;
        __main_txtabout.AddEvents();
        ((Control)__main_pnlmain3).Controls.Add((Control)__main_txtabout);
        htControls.Add("__main_txtabout", __main_txtabout);
// The version text is filled in __main_init_gui from the value set in _globals.
__main_lblver = new Dbasic.EnhancedControls.CEnhancedLabel(this);
        __main_lblver.name = "__main_lblver";
        __main_lblver.Left = 25;
        __main_lblver.Top = 30;
        __main_lblver.Width = 210;
        __main_lblver.Height = 35;
        __main_lblver.Text = "";
        __main_lblver.BackColor = Color.FromArgb(-131107);
        __main_lblver.ForeColor = Color.FromArgb(-16777216);
        __main_lblver.Enabled = true;
        __main_lblver.Visible = true;
        __main_lblver.Transparent = false;
        __main_lblver.Font = new System.Drawing.Font(__main_lblver.Font.Name, 9f, __main_lblver.Font.Style);
        ((Control)__main_pnlmain3).Controls.Add((Control)__main_lblver);
        htControls.Add("__main_lblver", __main_lblver);
// Its font style and alignment are changed through the form helper library in __main_init_gui.
__main_lblabout = new Dbasic.EnhancedControls.CEnhancedLabel(this);
        __main_lblabout.name = "__main_lblabout";
        __main_lblabout.Left = 105;
        __main_lblabout.Top = 5;
        __main_lblabout.Width = 130;
        __main_lblabout.Height = 25;
        __main_lblabout.Text = "I-Doser Catalog";
        __main_lblabout.BackColor = Color.FromArgb(-131107);
        __main_lblabout.ForeColor = Color.FromArgb(-15763838);
        __main_lblabout.Enabled = true;
        __main_lblabout.Visible = true;
        __main_lblabout.Transparent = false;
        __main_lblabout.Font = new System.Drawing.Font(__main_lblabout.Font.Name, 11f, __main_lblabout.Font.Style);
        ((Control)__main_pnlmain3).Controls.Add((Control)__main_lblabout);
        htControls.Add("__main_lblabout", __main_lblabout);
// Each menu item names its parent in AddToObject, and parents are created before their children
// here.
__main_mnufile = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufile.name = "__main_mnufile";
        __main_mnufile.Text = "&File";
        __main_mnufile.Enabled = true;
        __main_mnufile.Checked = false;
        __main_mnufile.AddToObject("__main_frmmain");
        __main_mnufile.AddEvents();
        htControls.Add("__main_mnufile", __main_mnufile);
// Starts disabled. A tree selection enables it when a player path is known.
__main_mnufileplay = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufileplay.name = "__main_mnufileplay";
        __main_mnufileplay.Text = "&Play";
        __main_mnufileplay.Enabled = false;
        __main_mnufileplay.Checked = false;
        __main_mnufileplay.AddToObject("__main_mnufile");
        __main_mnufileplay.AddEvents();
        htControls.Add("__main_mnufileplay", __main_mnufileplay);
// Starts disabled. __main_sbg2tree enables it for two or more files with a player path.
__main_mnufileplayrandom = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufileplayrandom.name = "__main_mnufileplayrandom";
        __main_mnufileplayrandom.Text = "Play &Random";
        __main_mnufileplayrandom.Enabled = false;
        __main_mnufileplayrandom.Checked = false;
        __main_mnufileplayrandom.AddToObject("__main_mnufile");
        __main_mnufileplayrandom.AddEvents();
        htControls.Add("__main_mnufileplayrandom", __main_mnufileplayrandom);
// Menu items with the text "-" act as separators.
__main_mnufilesep1 = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufilesep1.name = "__main_mnufilesep1";
        __main_mnufilesep1.Text = "-";
        __main_mnufilesep1.Enabled = true;
        __main_mnufilesep1.Checked = false;
        __main_mnufilesep1.AddToObject("__main_mnufile");
        __main_mnufilesep1.AddEvents();
        htControls.Add("__main_mnufilesep1", __main_mnufilesep1);
// Starts disabled. __main_sbg2tree enables it when files are found.
__main_mnufilesort = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufilesort.name = "__main_mnufilesort";
        __main_mnufilesort.Text = "&Sort";
        __main_mnufilesort.Enabled = false;
        __main_mnufilesort.Checked = false;
        __main_mnufilesort.AddToObject("__main_mnufile");
        __main_mnufilesort.AddEvents();
        htControls.Add("__main_mnufilesort", __main_mnufilesort);
__main_mnufilesortname = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufilesortname.name = "__main_mnufilesortname";
        __main_mnufilesortname.Text = "&Title";
        __main_mnufilesortname.Enabled = true;
        __main_mnufilesortname.Checked = false;
        __main_mnufilesortname.AddToObject("__main_mnufilesort");
        __main_mnufilesortname.AddEvents();
        htControls.Add("__main_mnufilesortname", __main_mnufilesortname);
__main_mnufilesortcategory = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufilesortcategory.name = "__main_mnufilesortcategory";
        __main_mnufilesortcategory.Text = "&Category";
        __main_mnufilesortcategory.Enabled = true;
        __main_mnufilesortcategory.Checked = false;
        __main_mnufilesortcategory.AddToObject("__main_mnufilesort");
        __main_mnufilesortcategory.AddEvents();
        htControls.Add("__main_mnufilesortcategory", __main_mnufilesortcategory);
__main_mnufilesortduration = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufilesortduration.name = "__main_mnufilesortduration";
        __main_mnufilesortduration.Text = "&Duration";
        __main_mnufilesortduration.Enabled = true;
        __main_mnufilesortduration.Checked = false;
        __main_mnufilesortduration.AddToObject("__main_mnufilesort");
        __main_mnufilesortduration.AddEvents();
        htControls.Add("__main_mnufilesortduration", __main_mnufilesortduration);
__main_mnufileoptions = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufileoptions.name = "__main_mnufileoptions";
        __main_mnufileoptions.Text = "&Options...";
        __main_mnufileoptions.Enabled = true;
        __main_mnufileoptions.Checked = false;
        __main_mnufileoptions.AddToObject("__main_mnufile");
        __main_mnufileoptions.AddEvents();
        htControls.Add("__main_mnufileoptions", __main_mnufileoptions);
__main_mnufilesep2 = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufilesep2.name = "__main_mnufilesep2";
        __main_mnufilesep2.Text = "-";
        __main_mnufilesep2.Enabled = true;
        __main_mnufilesep2.Checked = false;
        __main_mnufilesep2.AddToObject("__main_mnufile");
        __main_mnufilesep2.AddEvents();
        htControls.Add("__main_mnufilesep2", __main_mnufilesep2);
__main_mnufileexit = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnufileexit.name = "__main_mnufileexit";
        __main_mnufileexit.Text = "E&xit";
        __main_mnufileexit.Enabled = true;
        __main_mnufileexit.Checked = false;
        __main_mnufileexit.AddToObject("__main_mnufile");
        __main_mnufileexit.AddEvents();
        htControls.Add("__main_mnufileexit", __main_mnufileexit);
__main_mnuhelp = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnuhelp.name = "__main_mnuhelp";
        __main_mnuhelp.Text = "&Help";
        __main_mnuhelp.Enabled = true;
        __main_mnuhelp.Checked = false;
        __main_mnuhelp.AddToObject("__main_frmmain");
        __main_mnuhelp.AddEvents();
        htControls.Add("__main_mnuhelp", __main_mnuhelp);
__main_mnuhelpabout = new Dbasic.EnhancedControls.CEnhancedMenu(this);
        __main_mnuhelpabout.name = "__main_mnuhelpabout";
        __main_mnuhelpabout.Text = "&About...";
        __main_mnuhelpabout.Enabled = true;
        __main_mnuhelpabout.Checked = false;
        __main_mnuhelpabout.AddToObject("__main_mnuhelp");
        __main_mnuhelpabout.AddEvents();
        htControls.Add("__main_mnuhelpabout", __main_mnuhelpabout);

	}
        /// <summary>
        /// The picker form, created in initialize and filled in __openfolder_initialize.
        /// </summary>
        private Dbasic.EnhancedControls.CEnhancedForm __openfolder_frmopenfolder;
        private System.Collections.ArrayList __openfolder_al1;
        private System.Collections.ArrayList __openfolder_imlfolderpics;
        /// <summary>
        /// Folder tree of the picker, created in __openfolder_initialize.
        /// </summary>
        private TreeView.TreeView __openfolder_tvwfolders;
        private TreeView.Node __openfolder_node1;
        private TreeView.Node __openfolder_node2;
        private Dbasic.EnhancedControls.CEnhancedForm __main_frmmain;
        private Dbasic.EnhancedControls.CEnhancedPanel __main_pnlmain2;
        private Dbasic.EnhancedControls.CEnhancedCheckBox __main_chkdim;
        private Dbasic.EnhancedControls.CEnhancedCheckBox __main_chknosleep;
        private Dbasic.EnhancedControls.CEnhancedPanel __main_pnlmain3;
        private Dbasic.EnhancedControls.CEnhancedCheckBox __main_chkassoc;
        private Dbasic.EnhancedControls.CEnhancedLabel __main_lblwork;
        private Dbasic.EnhancedControls.CEnhancedPanel __main_pnlmain1;
        /// <summary>
        /// Tab control created in __main_init_gui; its SelectedIndex is saved as LastTab.
        /// </summary>
        private TabControl.TabControl __main_tbsmain;
        /// <summary>
        /// Main tree. Its height is saved as LastHeight, and its selections drive the details page
        /// and context menu.
        /// </summary>
        private TreeView.TreeView __main_tvwmain;
        private System.Collections.ArrayList __main_imltree;
        private ControlsExDevice.Splitter __main_splmain;
        /// <summary>
        /// Shared list whose contents depend on the last routine that filled it.
        /// </summary>
        private System.Collections.ArrayList __main_alfiles;
        /// <summary>
        /// Browser that shows both status messages and the details page for the selected file.
        /// </summary>
        private WebBrowser.WebBrowser __main_wbmain;
        private Dbasic.EnhancedControls.CEnhancedButton __main_cmdbrowse;
        private Dbasic.EnhancedControls.CEnhancedTextBox __main_txtworkpath;
        private Dbasic.EnhancedControls.CEnhancedTextBox __main_txtabout;
        private Dbasic.EnhancedControls.CEnhancedLabel __main_lblver;
        private Dbasic.EnhancedControls.CEnhancedLabel __main_lblabout;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufile;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufileplay;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufileplayrandom;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufilesep1;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufilesort;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufilesortname;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufilesortcategory;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufilesortduration;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufileoptions;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufilesep2;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnufileexit;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuhelp;
        private Dbasic.EnhancedControls.CEnhancedMenu __main_mnuhelpabout;
        /// <summary>
        /// Shared registry object created in __main_loadsettings and disposed in
        /// __main_savesettings. Routines switch its root as they need.
        /// </summary>
        private Registry.Registry __main_reg;
        /// <summary>
        /// Reader recreated for each file opened.
        /// </summary>
        private BinaryFile.BinaryFile __main_bin;
        /// <summary>
        /// Wrapper reused for the read-only text boxes and for the process in __main_shellandwait.
        /// </summary>
        private Door.Object __main_obj;
        private FormLib.FormLib __main_flb;
        private StringsEx.StringsEx __main_sex;
        /// <summary>
        /// Cursor wrapper repointed at whichever tree node a routine is working on.
        /// </summary>
        private TreeView.Node __main_ndmain;
        /// <summary>
        /// Detached holder for the entries grouped as "(Uncategorized)", appended to the tree only
        /// when it has children.
        /// </summary>
        private TreeView.Node __main_ndnocat;
        /// <summary>
        /// Detached holder for the entries grouped as "(Unknown Duration)", appended to the tree
        /// only when it has children.
        /// </summary>
        private TreeView.Node __main_ndnodur;
        /// <summary>
        /// Context menu rebuilt on each tree selection.
        /// </summary>
        private FormLib.ContextMenu __main_mnucon;
        private Door.Object __main_startinfo;
        /// <summary>
        /// Collects the comment text of one file at a time in __main_sbg2tree and is emptied after
        /// each file.
        /// </summary>
        private StringsEx.StringBuilder __main_sb;
    }
}
