// One short program that uses each control of the two libraries once; the status bar says what happened.
using System;
using System.Drawing;
using System.Windows.Forms;
using ControlsExDevice;
using StatusBar = ControlsExDevice.StatusBar;
using DateTimePicker = ControlsExDevice.DateTimePicker;
using Splitter = ControlsExDevice.Splitter;

class Example
{
    [STAThread]
    static void Main()
    {
        Form form = new Form();
        form.Text = "Libraries example";
        form.ClientSize = new Size(320, 260);
        StatusBar status = new StatusBar(form);

        // The tab control spans the full 320 width but only 230 of the 260 client height, which
        // leaves a 30-pixel strip below it.
        TabControl.TabControl tabs = new TabControl.TabControl(form, 0, 0, 320, 230);
        tabs.AddTabPage("Date");
        tabs.AddTabPage("Split");
        tabs.AddTabPage("More");
        tabs.SetColor(1, Color.LightYellow);
        // SelectedIndex is read when the event fires, so the text names the page just chosen.
        tabs.SelectionChanged += delegate { status.Text = "Page " + tabs.SelectedIndex; };

        DateTimePicker picker = new DateTimePicker(form, 10, 10, 200, 24);
        // The picker is built on the form, and then its ControlRef is placed on page 0 at 10,10.
        tabs.AddControl(picker.ControlRef, 0, 10, 10);
        // Value is cast to long and taken as ticks, the same unit that DateTimeParse in the
        // runtime returns.
        picker.ValueChanged += delegate { status.Text = "Picked " + new DateTime((long)picker.Value).ToShortDateString(); };

        Panel split = new Panel();
        split.Size = new Size(300, 180);
        tabs.AddControl(split, 1, 5, 5);
        Splitter splitter = new Splitter(split);
        ListBox side = new ListBox();
        split.Controls.Add(side);
        splitter.SetControlDockStyle(side, (int)DockStyle.Left);
        splitter.Dock = (int)DockStyle.Left;
        // The list box and the splitter are both docked left. Windows Forms docks the frontmost
        // control last, so the splitter lands against the list box's right edge.
        splitter.BringToFront();
        splitter.MinSize = 20;

        Panel more = new Panel();
        more.Size = new Size(300, 180);
        tabs.AddControl(more, 2, 5, 5);
        IconList icons = new IconList();
        icons.AddIcon(SystemIcons.Information);
        Notification note = new Notification();
        note.Caption = "Example";
        note.ResponseSubmitted += delegate { status.Text = "Response: " + note.Response; };
        AddButton(more, 0, "Ask", delegate { status.Text = "Typed: " + new InputBox().Show("Type a line", "InputBox", "hello", -1, -1); });
        AddButton(more, 1, "Display", delegate
        {
            // A new Display is made on each click, so the size and orientation are read at that
            // moment.
            Display display = new Display();
            status.Text = "Screen " + display.Width + "x" + display.Height + ", " + display.Orientation + " degrees";
        });
        AddButton(more, 2, "Icons", delegate { status.Text = "Icons: " + icons.Count; });
        AddButton(more, 3, "Notify", delegate
        {
            note.Text = "Answer the balloon";
            // Visible is set first because SubmitResponse answers only balloons visible at that
            // moment and then hides each one, so every click shows the balloon again.
            note.Visible = true;
            // The device stand-in lets its user answer the balloon.
            Microsoft.WindowsCE.Forms.Notification.SubmitResponse("OK");
        });

        status.Text = "Ready";
        Application.Run(form);
    }

    static void AddButton(Control parent, int index, string text, EventHandler click)
    {
        Button button = new Button();
        button.Text = text;
        // Buttons are 30 pixels high and 35 apart. Index 3 starts at y 110, which leaves a 5-pixel
        // gap under index 2, ending at 105.
        button.SetBounds(5, 5 + index * 35, 120, 30);
        button.Click += click;
        parent.Controls.Add(button);
    }
}
