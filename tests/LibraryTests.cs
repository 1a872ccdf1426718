/*
 * Checks the device library's wrapper controls directly, without the catalog program. Each test
 * builds a wrapper, drives it through its own members and asserts on the Windows Forms object that
 * ControlRef exposes. Wrapper events pass an object array as sender, holding the wrapper and the
 * event's name. Display and Splitter read scale factors from the thread's named slots fixX, fixY
 * and scaleX, so those tests set the slots first.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LibraryTests
{
    /// <summary>
    /// Stores the factors in the current thread's named slots, so call it before a Display or
    /// Splitter is built on this thread.
    /// </summary>
    static void SetSlots(double fixX, double fixY, double scaleX)
    {
        Thread.SetData(Thread.GetNamedDataSlot("fixX"), fixX);
        Thread.SetData(Thread.GetNamedDataSlot("fixY"), fixY);
        Thread.SetData(Thread.GetNamedDataSlot("scaleX"), scaleX);
    }

    [Fact]
    public void TabControlPagesControlsSelectionAndLayout()
    {
        using (Form form = new Form())
        {
            // The tab control sits in a panel, its Parent, and Left, Top, Width and Height move
            // that panel, as checked below.
            var tabs = new TabControl.TabControl(form, 3, 4, 200, 150);
            form.Show();
            tabs.AddTabPage("A");
            tabs.AddTabPage("B");
            tabs.AddTabPage("C");
            // Removing index 2 drops C and leaves A and B, so the count is 2 and index 1 is B.
            tabs.RemoveTabPage(2);
            tabs.SetText(1, "Second");
            tabs.SetColor(1, Color.Red);
            Assert.Equal(2, tabs.PageCount());
            Assert.Equal("Second", tabs.ControlRef.TabPages[1].Text);
            Assert.Equal(Color.Red, tabs.ControlRef.TabPages[1].BackColor);

            Button button = new Button();
            tabs.AddControl(button, 1, 7, 8);
            Assert.Same(tabs.ControlRef.TabPages[1], button.Parent);
            Assert.Equal(new Point(7, 8), button.Location);

            object sender = null;
            // The handler keeps the raw sender, which is an object array rather than the wrapper.
            tabs.SelectionChanged += (s, e) => sender = s;
            tabs.SelectedIndex = 1;
            Assert.Equal(1, tabs.SelectedIndex);
            object[] args = Assert.IsType<object[]>(sender);
            Assert.Same(tabs, args[0]);
            Assert.Equal("SelectionChanged", args[1]);

            tabs.Left = 10; tabs.Top = 11; tabs.Width = 120; tabs.Height = 90;
            Control panel = tabs.ControlRef.Parent;
            // Position and size go to the panel and the tab control only takes the size; Visible
            // goes to the panel, Enabled to the tab control.
            Assert.Equal(new Rectangle(10, 11, 120, 90), panel.Bounds);
            Assert.Equal(new Size(120, 90), tabs.ControlRef.Size);
            tabs.Visible = false;
            tabs.Enabled = false;
            Assert.False(panel.Visible);
            Assert.False(tabs.ControlRef.Enabled);
            tabs.Dispose();
            Assert.True(tabs.ControlRef.IsDisposed);
        }
    }

    [Fact]
    public void DateTimePickerValueFormatAndEvents()
    {
        using (Form form = new Form())
        {
            var picker = new ControlsExDevice.DateTimePicker(form, 1, 2, 150, 20);
            string events = "";
            // Each handler appends element 1 of the sender array, the event's name, so one string
            // records which events fired.
            picker.ValueChanged += (s, e) => events += ((object[])s)[1] + ";";
            picker.GotFocus += (s, e) => events += ((object[])s)[1] + ";";
            picker.LostFocus += (s, e) => events += ((object[])s)[1] + ";";
            Assert.Same(form, picker.ControlRef.Parent);
            DateTime day = new DateTime(2020, 5, 17, 8, 30, 0);
            // Value is a count of DateTime ticks; it reads back the same count and raises
            // ValueChanged.
            picker.Value = day.Ticks;
            Assert.Equal(day.Ticks, picker.Value);
            Assert.Contains("ValueChanged;", events);
            // Format takes the integer value of a DateTimePickerFormat member.
            picker.Format = (int)DateTimePickerFormat.Custom;
            picker.CustomFormat = "yyyy-MM-dd";
            picker.ShowUpDown = true;
            picker.FontSize = 12;
            Assert.Equal(DateTimePickerFormat.Custom, picker.ControlRef.Format);
            Assert.Equal("yyyy-MM-dd", picker.ControlRef.CustomFormat);
            Assert.True(picker.ControlRef.ShowUpDown);
            Assert.Equal(12f, picker.FontSize);
            form.Show();
            Button other = new Button();
            form.Controls.Add(other);
            picker.Focus();
            other.Focus();
            // Focus changes arrive as window messages, so they are pumped before GotFocus and
            // LostFocus are checked.
            Application.DoEvents();
            Assert.Contains("GotFocus;", events);
            Assert.Contains("LostFocus;", events);
            // Ticks below zero or past DateTime.MaxValue.Ticks throw.
            Assert.Throws<ArgumentOutOfRangeException>(() => picker.Value = -1);
            Assert.Throws<ArgumentOutOfRangeException>(() => picker.Value = DateTime.MaxValue.Ticks + 1e10);
        }
    }

    [Fact]
    public void InputBoxReturnsTheTypedLine()
    {
        // Show blocks in a modal loop until the box closes; this timer ticks inside that loop,
        // every 200 ms, until a form with a text box is open, then types the line and presses the
        // accept button.
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += delegate
        {
            foreach (Form open in Application.OpenForms)
            {
                TextBox box = ProgramDriver.Find<TextBox>(open, t => true);
                if (box == null) continue;
                timer.Stop();
                box.Text = "typed line";
                open.AcceptButton.PerformClick();
                return;
            }
        };
        timer.Start();
        Assert.Equal("typed line", new ControlsExDevice.InputBox().Show("Say", "Title", "", -1, -1));
    }

    [Fact]
    public void IconListLoadsAddsAndRejectsOtherEntries()
    {
        var icons = new ControlsExDevice.IconList();
        using (MemoryStream ms = new MemoryStream())
        {
            SystemIcons.Information.Save(ms);
            ms.Position = 0;
            // Add reads the icon from the stream's current position, which is why Position goes
            // back to 0 after Save.
            icons.Add(ms);
        }
        icons.AddIcon(SystemIcons.Warning);
        Assert.Equal(2, icons.Count);
        Assert.IsType<Icon>(icons.Item(0));
        Assert.Same(SystemIcons.Warning, icons.Item(1));
        // ControlRef also takes a non-icon entry; Item casts to Icon, so reading that entry throws
        // InvalidCastException.
        icons.ControlRef.Add("not an icon");
        Assert.Throws<InvalidCastException>(() => icons.Item(2));
        icons.Clear();
        Assert.Equal(0, icons.Count);
    }

    [Fact]
    public void NotificationShowsHidesAndReceivesTheResponse()
    {
        var note = new ControlsExDevice.Notification();
        string events = "";
        note.BalloonChanged += (s, e) => events += ((object[])s)[1] + ";";
        note.ResponseSubmitted += (s, e) => events += ((object[])s)[1] + ":" + note.Response + ";";
        note.Caption = "Cap";
        note.Text = "Body";
        note.Visible = true;
        // Caption and Text raise nothing; showing the balloon raises BalloonChanged once.
        Assert.Equal("BalloonChanged;", events);
        // SubmitResponse answers as a user would; Response already holds the answer when
        // ResponseSubmitted runs, so the handler sees yes.
        Microsoft.WindowsCE.Forms.Notification.SubmitResponse("yes");
        Assert.Equal("yes", note.Response);
        Assert.Contains("ResponseSubmitted:yes;", events);
        note.Dispose();
        // A second Dispose must not throw.
        note.Dispose();
    }

    [Fact]
    public void StatusBarShowsText()
    {
        using (Form form = new Form())
        {
            var bar = new ControlsExDevice.StatusBar(form);
            bar.Text = "hello";
            Assert.Same(form, bar.ControlRef.Parent);
            Assert.Equal("hello", bar.ControlRef.Text);
        }
    }

    [Fact]
    public void DisplaySizeOrientationAndScaling()
    {
        SetSlots(1, 1, 1);
        var display = new ControlsExDevice.Display();
        Assert.Equal(Screen.PrimaryScreen.Bounds.Width, display.Width);
        Assert.Equal(Screen.PrimaryScreen.Bounds.Height, display.Height);
        // Orientation in degrees maps to the system's ScreenOrientation: 180 gives Angle180, and
        // 100 reads back as 90.
        display.Orientation = 180;
        Assert.Equal(Microsoft.WindowsCE.Forms.ScreenOrientation.Angle180, Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation);
        display.Orientation = 100;
        Assert.Equal(90, display.Orientation);
        display.Orientation = 0;
        Assert.False(display.AutoScaled);
        // The factors are read when a Display is made, so each setting needs a new instance: all
        // three at 2 give true, fixX 2 alone gives false.
        SetSlots(2, 2, 2);
        Assert.True(new ControlsExDevice.Display().AutoScaled);
        SetSlots(2, 1, 1);
        Assert.False(new ControlsExDevice.Display().AutoScaled);
    }

    [Fact]
    public void DisplayKeepsLaterFactorsAtOneWhenASlotIsUnset()
    {
        // fixX is read before the unset fixY and keeps 2, while fixY and the scaleX after it stay
        // 1, so AutoScaled is false though scaleX is 2.
        Thread.SetData(Thread.GetNamedDataSlot("fixX"), 2.0);
        Thread.SetData(Thread.GetNamedDataSlot("fixY"), null);
        Thread.SetData(Thread.GetNamedDataSlot("scaleX"), 2.0);
        var display = new ControlsExDevice.Display();
        Assert.Equal(2, display.FixX);
        Assert.Equal(1, display.FixY);
        Assert.False(display.AutoScaled);
    }

    [Fact]
    public void SplitterDocksScalesAndMovesOtherControls()
    {
        // Only fixY is 1.5 and the sizes follow it: MinExtra 25 is stored as 37 (37.5 truncated)
        // and reads back as 24 (37 / 1.5 ≈ 24.7, truncated); MinSize 10 becomes 15.
        SetSlots(1, 1.5, 1);
        using (Form form = new Form())
        {
            var splitter = new ControlsExDevice.Splitter(form);
            Assert.Same(form, splitter.ControlRef.Parent);
            splitter.MinExtra = 25;
            Assert.Equal(37, splitter.ControlRef.MinExtra);
            Assert.Equal(24, splitter.MinExtra);
            splitter.MinSize = 10;
            Assert.Equal(15, splitter.ControlRef.MinSize);
            splitter.Dock = (int)DockStyle.Top;
            Assert.Equal(DockStyle.Top, splitter.ControlRef.Dock);

            Panel target = new Panel();
            ListBox list = new ListBox();
            form.Controls.Add(list);
            splitter.ChangeControlParent(list, target);
            Assert.Same(target, list.Parent);
            splitter.SetControlDockStyle(list, (int)DockStyle.Fill);
            Assert.Equal((int)DockStyle.Fill, splitter.GetControlDockStyle(list));
            Button first = new Button(), second = new Button();
            target.Controls.Add(first);
            target.Controls.Add(second);
            // target holds list, first and second, so bringing second to the front gives index 0
            // and sending it back gives index 2, the last of three.
            splitter.BringControlToFront(second);
            Assert.Equal(0, target.Controls.GetChildIndex(second));
            splitter.SendControlToBack(second);
            Assert.Equal(2, target.Controls.GetChildIndex(second));
        }
        // The slots stay on the thread after the test, so they go back to 1.
        SetSlots(1, 1, 1);
    }
}
