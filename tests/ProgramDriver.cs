using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using WinTree = System.Windows.Forms.TreeView;

/// <summary>
/// Starts the catalog as Main does, on this thread, and drives it from a timer on the UI thread,
/// as a user would: menus, tree, buttons and check boxes. Each test gets a fresh work folder and
/// fresh settings; the test command gives the registry a home of its own.
/// </summary>
public abstract class ProgramDriver : IDisposable
{
    protected readonly string Work = Path.Combine(Path.GetTempPath(), "catalog-test-" + Guid.NewGuid().ToString("N").Substring(0, 8));
    protected Form Main;

    protected ProgramDriver()
    {
        Directory.CreateDirectory(Path.Combine(Work, "BMP"));
        Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(Global("var__main_ssf"), false);
        Settings.SetValue("WorkPath", Work);
    }

    public void Dispose() { Directory.Delete(Work, true); }

    /// <summary>A value that the program's globals set, such as its registry keys.</summary>
    protected static string Global(string name)
    {
        object program = FormatterServices.GetUninitializedObject(typeof(Dbasic.b4p));
        typeof(Dbasic.b4p).GetMethod("_globals", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(program, null);
        return (string)typeof(Dbasic.b4p).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(program);
    }

    protected static RegistryKey Settings { get { return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Global("var__main_ssf")); } }
    protected static RegistryKey Power { get { return Microsoft.Win32.Registry.LocalMachine.CreateSubKey(Global("var__main_spower")); } }
    protected static RegistryKey Light { get { return Microsoft.Win32.Registry.CurrentUser.CreateSubKey(Global("var__main_slight")); } }

    protected void Sbg(string name, string text)
    {
        File.WriteAllText(Path.Combine(Work, name), text, Encoding.ASCII);
    }

    /// <summary>Three files: title, category and description with 30 minutes and a cover; a
    /// description alone and no duration; title and description with 10 minutes.</summary>
    protected void ThreeFiles()
    {
        Sbg("alpha.sbg", "# Alpha Title\0Focus\0Alpha text\r\nalpha: 200+10/20\r\nNOW alpha\r\n+00:30:00 off\r\n");
        Sbg("beta.sbg", "## Beta only text\r\nNOW beta\r\n");
        Sbg("gamma.sbg", "#Gamma Title\0Gamma text\r\n+00:10:00 off\r\n");
        new System.Drawing.Bitmap(4, 4).Save(Path.Combine(Work, "BMP/alpha.bmp"), System.Drawing.Imaging.ImageFormat.Bmp);
    }

    /// <summary>An engine in the work folder (where the program looks first) that writes down its
    /// arguments and the program's settings while it plays.</summary>
    protected void RecordingEngine()
    {
        string engine = Path.Combine(Work, "sbagene.exe");
        File.WriteAllText(engine, "#!/bin/sh\necho \"$@\" >> \"$(dirname \"$0\")/played.txt\"\n"
            + "cat \"$HOME\"/.mono/registry/CurrentUser/*/*/values.xml \"$HOME\"/.mono/registry/CurrentUser/*/*/*/values.xml"
            + " \"$MONO_REGISTRY_PATH\"/LocalMachine/*/*/*/*/*/values.xml > \"$(dirname \"$0\")/during.xml\"\n");
        System.Diagnostics.Process.Start("chmod", "+x \"" + engine + "\"").WaitForExit();
    }

    /// <summary>A DWORD of the registry as it was while the engine played.</summary>
    protected int During(string name)
    {
        string xml = File.ReadAllText(Path.Combine(Work, "during.xml"));
        return int.Parse(System.Text.RegularExpressions.Regex.Match(xml, "name=\"" + name + "\"\\s+type=\"int\">(-?\\d+)<").Groups[1].Value);
    }

    protected string Played { get { string f = Path.Combine(Work, "played.txt"); return File.Exists(f) ? File.ReadAllText(f).Trim() : null; } }

    /// <summary>Runs the program until its main form closes; steps run once it is up, and the
    /// form is closed after them (File > Exit) unless they closed it.</summary>
    protected void Run(Action steps)
    {
        Exception failure = null;
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            // The start calls DoEvents; the steps wait for the program's own message loop.
            Main = null;
            foreach (Form form in Application.OpenForms) if (form.Menu != null) Main = form;
            if (!Application.MessageLoop || Main == null) return;
            timer.Stop();
            try { steps(); }
            catch (Exception e) { failure = e; }
            if (!Main.IsDisposed) Menu("E&xit").PerformClick();
        };
        timer.Start();
        new Dbasic.b4p(new string[0]);
        timer.Dispose();
        if (failure != null) throw new Exception("Step failed", failure);
    }

    /// <summary>Answers the next message box with that button; the result gives its text once answered.</summary>
    protected static Func<string> Answer(string button)
    {
        string message = null;
        Timer timer = new Timer { Interval = 100 };
        timer.Tick += delegate
        {
            foreach (Form form in Application.OpenForms)
            {
                // Mono's message box keeps its text in a field of its own.
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                Button answer = Find<Button>(form, b => b.Text.Replace("&", "") == button);
                if (text == null || answer == null) continue;
                timer.Dispose();
                message = (string)text.GetValue(form);
                answer.PerformClick();
                return;
            }
        };
        timer.Start();
        return () => message;
    }

    protected MenuItem Menu(string text) { return FindItem(Main.Menu.MenuItems, text); }

    static MenuItem FindItem(Menu.MenuItemCollection items, string text)
    {
        foreach (MenuItem item in items)
        {
            if (item.Text == text) return item;
            MenuItem inner = FindItem(item.MenuItems, text);
            if (inner != null) return inner;
        }
        return null;
    }

    internal static T Find<T>(Control parent, Func<T, bool> match) where T : Control
    {
        foreach (Control c in parent.Controls)
        {
            if (c is T && match((T)c)) return (T)c;
            T inner = Find(c, match);
            if (inner != null) return inner;
        }
        return null;
    }

    protected WinTree Tree { get { return Find<WinTree>(Main, t => true); } }
    protected string Html { get { return Find<TextBox>(Main, t => t.ReadOnly && t.Multiline && t.Text.StartsWith("<html>")).Text; } }
    protected System.Windows.Forms.TabControl Tabs { get { return Find<System.Windows.Forms.TabControl>(Main, t => true); } }
    protected CheckBox Check(string text) { return Find<CheckBox>(Main, c => c.Text.Contains(text)); }

    protected static string Nodes(WinTree tree)
    {
        StringBuilder sb = new StringBuilder();
        foreach (TreeNode node in tree.Nodes)
        {
            sb.Append(node.Text);
            if (node.Nodes.Count > 0)
            {
                sb.Append("[");
                foreach (TreeNode child in node.Nodes) sb.Append(child.Text).Append(child.NextNode == null ? "" : ",");
                sb.Append("]");
            }
            sb.Append(node.NextNode == null ? "" : "|");
        }
        return sb.ToString();
    }

    /// <summary>Selects the node as a click of the mouse does.</summary>
    protected static void Click(WinTree tree, TreeNode node)
    {
        tree.SelectedNode = node;
        typeof(WinTree).GetMethod("OnAfterSelect", BindingFlags.NonPublic | BindingFlags.Instance)
            .Invoke(tree, new object[] { new TreeViewEventArgs(node, TreeViewAction.ByMouse) });
    }

    protected static void Click(Control control)
    {
        typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
    }

    protected static TreeNode Node(TreeNodeCollection nodes, string text)
    {
        foreach (TreeNode node in nodes)
        {
            if (node.Text == text) return node;
            TreeNode inner = Node(node.Nodes, text);
            if (inner != null) return inner;
        }
        return null;
    }
}
