/*
 * Drives the running catalog through playing: the tree's context menu, the play commands, folder
 * selection, file association and the power and backlight values changed around a play. Most tests
 * install the recording engine, whose command line lands in played.txt and whose registry copy,
 * taken while it runs, is read through During. Run starts the program, performs the steps once the
 * main form is up and then exits, so assertions after Run see the settings as the program left
 * them.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;

public class ProgramPlayTests : ProgramDriver
{
    /// <summary>
    /// The texts of the tree's context menu in order; which items it holds depends on the node
    /// selected last.
    /// </summary>
    string[] Items() { return Tree.ContextMenu.MenuItems.Cast<MenuItem>().Select(m => m.Text).ToArray(); }
    MenuItem Item(string text) { return Tree.ContextMenu.MenuItems.Cast<MenuItem>().First(m => m.Text == text); }

    [Fact]
    public void ContextMenuCollapsesExpandsAndPlays()
    {
        ThreeFiles();
        RecordingEngine();
        // Sort 1 groups by category, so the roots are the groups Focus and (Uncategorized).
        Settings.SetValue("Sort", 1);
        Run(delegate
        {
            Click(Tree, Node(Tree.Nodes, "Focus"));
            // A group node offers only collapse and expand; a file node adds a separator and the
            // two play items.
            Assert.Equal(new[] { "&Collapse Rest", "&Expand All" }, Items());
            Item("&Expand All").PerformClick();
            Assert.True(Tree.Nodes.Cast<TreeNode>().All(n => n.IsExpanded));
            Item("&Collapse Rest").PerformClick();
            // Collapse Rest keeps the selected node's group, Focus, open and closes the other.
            Assert.Equal(new[] { true, false }, Tree.Nodes.Cast<TreeNode>().Select(n => n.IsExpanded));
            Click(Tree, Node(Tree.Nodes, "Gamma Title"));
            Assert.Equal(new[] { "&Collapse Rest", "&Expand All", "-", "Play and &Exit", "&Play" }, Items());
            Item("&Play").PerformClick();
            // The engine gets -SE and the full path; played.txt is already written when the click
            // returns, so Play waits for the engine.
            Assert.Equal("-SE " + Work + "/gamma.sbg", Played);
        });
    }

    [Fact]
    public void PlayWaitsForTheEngineWithPowerAndBacklightSavedChangedAndRestored()
    {
        ThreeFiles();
        RecordingEngine();
        // Power lives under LocalMachine and Light under CurrentUser; with NoSleep and Dim set, a
        // play changes these and puts them back.
        Power.SetValue("ACSuspendTimeout", 120);
        Power.SetValue("BattSuspendTimeout", 60);
        Light.SetValue("ACTimeout", 30);
        Light.SetValue("BatteryTimeout", 15);
        Light.SetValue("LightDetectOn", 1);
        Settings.SetValue("NoSleep", 1);
        Settings.SetValue("Dim", 1);
        Run(delegate
        {
            Click(Tree, Tree.Nodes[0]);
            Menu("&Play").PerformClick();
            Assert.Equal("-SE " + Work + "/alpha.sbg", Played);
        });
        // The snapshot the engine took while playing: IsPlaying set, both suspend timeouts 0, the
        // AC backlight timeout 1 and light detection off.
        Assert.Equal(1, During("IsPlaying"));
        Assert.Equal(0, During("ACSuspendTimeout"));
        Assert.Equal(0, During("BattSuspendTimeout"));
        Assert.Equal(1, During("ACTimeout"));
        Assert.Equal(0, During("LightDetectOn"));
        // Afterwards IsPlaying is cleared, the copies TAC and ACT hold the old values, and each
        // original value is back.
        Assert.Equal(0, Settings.GetValue("IsPlaying"));
        Assert.Equal(120, Settings.GetValue("TAC"));
        Assert.Equal(30, Settings.GetValue("ACT"));
        Assert.Equal(120, Power.GetValue("ACSuspendTimeout"));
        Assert.Equal(60, Power.GetValue("BattSuspendTimeout"));
        Assert.Equal(30, Light.GetValue("ACTimeout"));
        Assert.Equal(15, Light.GetValue("BatteryTimeout"));
        Assert.Equal(1, Light.GetValue("LightDetectOn"));
    }

    [Fact]
    public void PlayAndExitStartsTheEngineAndCloses()
    {
        ThreeFiles();
        RecordingEngine();
        Run(delegate
        {
            Click(Tree, Tree.Nodes[1]);
            Item("Play and &Exit").PerformClick();
            Assert.True(Main.IsDisposed);
        });
        // Play and Exit closes the form without waiting for the engine, so its record is polled
        // for up to 10 seconds (100 tries of 100 ms).
        for (int i = 0; i < 100 && Played == null; i++) Thread.Sleep(100);
        Assert.Equal("-SE " + Work + "/beta.sbg", Played);
        // Exiting during a play leaves IsPlaying at 1, the state a later start reads to restore
        // power and backlight.
        Assert.Equal(1, Settings.GetValue("IsPlaying"));
        Assert.Equal(Work, Settings.GetValue("WorkPath"));
    }

    [Fact]
    public void PlayRandomSaysWhatItPlaysAndPlaysIt()
    {
        ThreeFiles();
        RecordingEngine();
        Run(delegate
        {
            Menu("Play &Random").PerformClick();
            string file = Path.GetFileName(Played);
            // beta.sbg has no title, so its file name stands in the message.
            string title = file == "alpha.sbg" ? "Alpha Title" : file == "gamma.sbg" ? "Gamma Title" : file;
            Assert.Contains("Playing " + title + "...", Html);
        });
    }

    [Fact]
    public void SelectFolderListsFoldersAndOkSetsTheWorkFolderWhileCancelKeepsIt()
    {
        Directory.CreateDirectory(Path.Combine(Work, "sub"));
        Sbg("sub/one.sbg", "# One\r\n");
        // The dialog shows folders in backslash form from the root: a work folder
        // /tmp/catalog-test-1a2b3c4d gives \tmp\catalog-test-1a2b3c4d\sub.
        string chosen = "\\" + Path.Combine(Work, "sub").TrimStart('/').Replace('/', '\\');
        Run(delegate
        {
            Menu("&Options...").PerformClick();
            Find<Button>(Main, b => b.Text == "...").PerformClick();
            Form select = Application.OpenForms.Cast<Form>().First(f => f.Text == "Select Folder" && f.Visible);
            var folders = Find<System.Windows.Forms.TreeView>(select, t => true);
            Assert.NotNull(Node(folders.Nodes, "tmp") ?? Node(folders.Nodes, chosen.Split('\\')[1]));
            TreeNodeCollection level = folders.Nodes;
            // Clicking each part fills in its children, where the next part is looked up.
            foreach (string part in chosen.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries))
            {
                TreeNode node = level.Cast<TreeNode>().First(n => n.Text == part);
                Click(folders, node);
                level = node.Nodes;
            }
            Find<Button>(select, b => b.Text == "&OK").PerformClick();
            Assert.False(select.Visible);
            Assert.Equal(chosen, Find<TextBox>(Main, t => !t.Multiline).Text);
            // OK sets the work folder and reloads the catalog from it.
            Assert.Equal("one.sbg", Nodes(Tree));

            Find<Button>(Main, b => b.Text == "...").PerformClick();
            // The same dialog form is shown again; Cancel after choosing another folder leaves the
            // text box as it was.
            Assert.True(select.Visible);
            Click(folders, folders.Nodes[0]);
            Find<Button>(select, b => b.Text == "&Cancel").PerformClick();
            Assert.False(select.Visible);
            Assert.Equal(chosen, Find<TextBox>(Main, t => !t.Multiline).Text);
        });
        Assert.Equal(chosen, Settings.GetValue("WorkPath"));
    }

    [Fact]
    public void AssociateWritesAndRemovesTheClassesRootKeys()
    {
        Run(delegate
        {
            CheckBox associate = Check("Associate");
            Assert.True(associate.Enabled);
            Click(associate);
            string type = (string)Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".sbg").GetValue("");
            string command = (string)Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(type + "\\Shell\\Open\\Command").GetValue("");
            // .sbg names a file type whose open command runs the engine with -SE and the quoted
            // file.
            Assert.EndsWith("sbagene.exe\" -SE \"%1\"", command);
            Click(associate);
            // Unchecking deletes both the extension key and the type key.
            Assert.Null(Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(".sbg"));
            Assert.Null(Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(type));
        });
    }

    [Fact]
    public void WithoutAnEngineItSaysSoAndCannotAssociateOrPlay()
    {
        ThreeFiles();
        string engine = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sbagene.exe");
        // With no engine here and none written to the work folder, the program finds none; finally
        // puts it back for the other tests.
        File.Move(engine, engine + ".away");
        try
        {
            // The message box appears during startup, before the steps run, so the answer is
            // arranged before Run; message() gives its text once answered.
            Func<string> message = Answer("OK");
            Run(delegate
            {
                Assert.Contains("\"sbagene.exe\" is required", message());
                // Without an engine the program opens the Options tab, index 1.
                Assert.Equal(1, Tabs.SelectedIndex);
                Assert.False(Check("Associate").Enabled);
                Assert.False(Menu("Play &Random").Enabled);
                Click(Tree, Tree.Nodes[0]);
                Assert.False(Menu("&Play").Enabled);
            });
        }
        finally { File.Move(engine + ".away", engine); }
    }

    [Fact]
    public void SleepAndDimFlagsAreSavedAndShownAtTheNextStart()
    {
        Run(delegate
        {
            // Check finds the first check box whose text contains the word; Click raises its click
            // handler as a user's click does.
            Click(Check("sleep"));
            Click(Check("Dim"));
        });
        Assert.Equal(1, Settings.GetValue("NoSleep"));
        Assert.Equal(1, Settings.GetValue("Dim"));
        Run(delegate
        {
            Assert.True(Check("sleep").Checked);
            Assert.True(Check("Dim").Checked);
            Click(Check("Dim"));
        });
        Assert.Equal(0, Settings.GetValue("Dim"));
    }

    [Fact]
    public void AStartAfterAnInterruptedPlayRestoresPowerAndBacklight()
    {
        // Settings as an interrupted play leaves them: IsPlaying 1 with saved values TAC 7, TBatt
        // 8, ACT 9, BattT 10 and LDO 1.
        foreach (var v in new[] { Tuple.Create("IsPlaying", 1), Tuple.Create("NoSleep", 1), Tuple.Create("Dim", 1), Tuple.Create("TAC", 7),
            Tuple.Create("TBatt", 8), Tuple.Create("ACT", 9), Tuple.Create("BattT", 10), Tuple.Create("LDO", 1) })
            Settings.SetValue(v.Item1, v.Item2);
        Power.SetValue("ACSuspendTimeout", 0);
        Light.SetValue("ACTimeout", 1);
        // A start with no steps writes each saved value back: TAC to ACSuspendTimeout, TBatt to
        // BattSuspendTimeout, ACT to ACTimeout, BattT to BatteryTimeout, LDO to LightDetectOn.
        Run(delegate { });
        Assert.Equal(7, Power.GetValue("ACSuspendTimeout"));
        Assert.Equal(8, Power.GetValue("BattSuspendTimeout"));
        Assert.Equal(9, Light.GetValue("ACTimeout"));
        Assert.Equal(10, Light.GetValue("BatteryTimeout"));
        Assert.Equal(1, Light.GetValue("LightDetectOn"));
    }
}
