/*
 * Checks the catalog from start to exit without playing: the tabs and menus it builds, how it
 * reads comment fields and durations of .sbg files into the tree, how the sort choices regroup it,
 * the HTML shown for a selected file, and which settings survive an exit. Settings written before
 * Run set the start state; those read after Run show what the program saved.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

public class ProgramTests : ProgramDriver
{
    [Fact]
    public void StartShowsTabsMenusAndReadsSettingsWithOutOfRangeFallingBack()
    {
        // Sort 5 is out of range and falls back to title order, while LastTab 2 is valid and opens
        // the Info tab.
        Settings.SetValue("Sort", 5);
        Settings.SetValue("LastTab", 2);
        Run(delegate
        {
            Assert.Equal(new[] { "Viewer", "Options", "Info" }, Tabs.TabPages.Cast<TabPage>().Select(p => p.Text));
            Assert.Equal(2, Tabs.SelectedIndex);
            Assert.Equal(new[] { "&File", "&Help" }, Main.Menu.MenuItems.Cast<MenuItem>().Select(m => m.Text));
            Assert.Equal(new[] { "&Play", "Play &Random", "-", "&Sort", "&Options...", "-", "E&xit" },
                Menu("&File").MenuItems.Cast<MenuItem>().Select(m => m.Text));
            Assert.Equal(new[] { "&Title", "&Category", "&Duration" }, Menu("&Sort").MenuItems.Cast<MenuItem>().Select(m => m.Text));
            Assert.True(Menu("&Title").Checked);
            Assert.Equal(Work, Find<TextBox>(Main, t => !t.Multiline).Text);
        });
    }

    [Fact]
    public void CatalogReadsCommentFieldsAndDurations()
    {
        ThreeFiles();
        Run(delegate
        {
            // In title order each file shows its title, or its file name when the comment gives
            // none, as for beta.sbg.
            Assert.Equal("Alpha Title|beta.sbg|Gamma Title", Nodes(Tree));
            Assert.Contains("Found 3 file(s).", Html);
            Assert.True(Menu("&Sort").Enabled);
            Assert.True(Menu("Play &Random").Enabled);
            Click(Tree, Tree.Nodes[1]);
            Assert.Contains("<span class=\"tit\">beta.sbg</span>", Html);
            // A file without a category is filed as (Uncategorized).
            Assert.Contains("<span class=\"cat\">(Uncategorized)</span>", Html);
            Assert.Contains("<span>Beta only text</span>", Html);
            Click(Tree, Tree.Nodes[2]);
            Assert.Contains("<span class=\"tit\">Gamma Title</span>", Html);
            Assert.Contains("<span>Gamma text</span>", Html);
        });
    }

    [Fact]
    public void SortRegroupsWithUnknownGroupsLast()
    {
        ThreeFiles();
        // +12:30:00 is 12 × 60 + 30 = 750 minutes.
        Sbg("long.sbg", "#Long\0Long text\r\n+12:30:00 off\r\n");
        Run(delegate
        {
            Menu("&Category").PerformClick();
            // Known groups come first: Focus before (Uncategorized), and durations ascend with
            // (Unknown Duration), holding beta.sbg which has no time line, last.
            Assert.Equal("Focus[Alpha Title]|(Uncategorized)[beta.sbg,Gamma Title,Long]", Nodes(Tree));
            Assert.Contains("Found 4 file(s), 3 uncategorized.", Html);
            Menu("&Duration").PerformClick();
            Assert.Equal("10 Minutes[Gamma Title]|30 Minutes[Alpha Title]|750 Minutes[Long]|(Unknown Duration)[beta.sbg]", Nodes(Tree));
            // Only the chosen sort item is checked.
            Assert.True(Menu("&Duration").Checked && !Menu("&Category").Checked);
            Menu("&Category").PerformClick();
            Assert.Equal("Focus[Alpha Title]|(Uncategorized)[beta.sbg,Gamma Title,Long]", Nodes(Tree));
            Menu("&Title").PerformClick();
            Assert.Equal("Alpha Title|beta.sbg|Gamma Title|Long", Nodes(Tree));
        });
    }

    [Fact]
    public void SelectingAFileShowsItsHtmlAndCover()
    {
        ThreeFiles();
        // delta.sbg has the title Title and the category Gamma Title, so Gamma Title names both a
        // group and gamma's file node.
        Sbg("delta.sbg", "# Title\0Gamma Title\0Delta text\r\n");
        Run(delegate
        {
            Click(Tree, Tree.Nodes[0]);
            Assert.Contains("<span class=\"tit\">Alpha Title</span>", Html);
            Assert.Contains("<span class=\"cat\">Focus</span>", Html);
            Assert.Contains("<span>Alpha text</span>", Html);
            Assert.Contains("<img src=\"file://localhost/" + Work + "/BMP/alpha.bmp\"", Html);
            Assert.True(Menu("&Play").Enabled);
            Click(Tree, Tree.Nodes[2]);
            Assert.DoesNotContain("<img", Html);
            // A title that is another file's category still shows its own file.
            Menu("&Category").PerformClick();
            Click(Tree, Node(Node(Tree.Nodes, "(Uncategorized)").Nodes, "Gamma Title"));
            Assert.Contains("<span>Gamma text</span>", Html);
        });
    }

    [Fact]
    public void OptionsAndAboutSwitchTabsAndInfoShowsVersionAndReadme()
    {
        // Files that can't be written (here another reader lets no one write) are read all the same.
        string readme = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Readme.txt"));
        Sbg("alpha.sbg", "# Alpha\0Alpha text\r\n");
        using (new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Readme.txt"), FileMode.Open, FileAccess.Read, FileShare.Read))
        using (new FileStream(Path.Combine(Work, "alpha.sbg"), FileMode.Open, FileAccess.Read, FileShare.Read))
        Run(delegate
        {
            Assert.Equal("Alpha", Nodes(Tree));
            Menu("&Options...").PerformClick();
            Assert.Equal(1, Tabs.SelectedIndex);
            Menu("&About...").PerformClick();
            Assert.Equal(2, Tabs.SelectedIndex);
            // The Info tab shows a version label and the readme's full text.
            Assert.NotNull(Find<Label>(Main, l => l.Text.StartsWith("v1.03")));
            Assert.Equal(readme, Find<TextBox>(Tabs.TabPages[2], t => t.Multiline).Text);
        });
    }

    [Fact]
    public void ExitSavesSettingsAndTheNextStartRestoresThem()
    {
        ThreeFiles();
        Run(delegate
        {
            Menu("&Category").PerformClick();
            Menu("&Options...").PerformClick();
            // Closing the form directly, not through Exit, still saves the settings.
            Main.Close();
        });
        Assert.Equal(1, Settings.GetValue("Sort"));
        Assert.Equal(1, Settings.GetValue("LastTab"));
        Assert.Equal(Work, Settings.GetValue("WorkPath"));
        Assert.True((int)Settings.GetValue("LastHeight") > 0);
        Run(delegate
        {
            // The second start restores the category sort, the Options tab and the category
            // grouping.
            Assert.True(Menu("&Category").Checked);
            Assert.Equal(1, Tabs.SelectedIndex);
            Assert.Equal("Focus[Alpha Title]|(Uncategorized)[beta.sbg,Gamma Title]", Nodes(Tree));
        });
    }

    [Fact]
    public void AnErrorInASubAsksToContinueAndNoEndsTheProgram()
    {
        // Reading this file's 25-hour offset raises an error inside __main_sbg2tree.
        Sbg("bad.sbg", "# Bad\r\n+25:00:00 off\r\n");
        Func<string> message = Answer("No");
        // Built without Run: answering No ends the program, so the constructor returns with no
        // visible form.
        new Dbasic.b4p(new string[0]);
        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f.Visible);
        Assert.StartsWith("An error occurred on sub __main_sbg2tree.", message());
        Assert.EndsWith("Continue?", message());
    }
}
