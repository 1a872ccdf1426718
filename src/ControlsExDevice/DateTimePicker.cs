/*
 * Wraps several Compact Framework controls and helpers in classes whose members use only simple
 * types such as int, double, bool and string. Enums pass as their integer values, and dates pass
 * as tick counts. Most wrappers create one underlying object, forward their properties to it and
 * hand it out through ControlRef. Events from that object are raised again with an object array of
 * the wrapper and the event name as sender. Display and Splitter read scale factors from named
 * data slots on the calling thread, and every class reports DateTimePicker.version as DLLversion.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.VisualBasic;

namespace ControlsExDevice
{
    /// <summary>
    /// Creates one picker in the constructor and keeps it for its lifetime; every property reads or
    /// writes that picker directly.
    /// </summary>
    public class DateTimePicker : IDisposable
    {
        /// <summary>
        /// Shared by every class in this file through its DLLversion property.
        /// </summary>
        public static double version = 1.80;
        public static object B4P_AutoScale = null;
        System.Windows.Forms.DateTimePicker picker;
        /// <summary>
        /// Sender arrays built once in the constructor and reused on every raise, so a handler
        /// finds the wrapper at index 0 and the event name at index 1.
        /// </summary>
        object[] GotFocusEventObject;
        object[] LostFocusEventObject;
        object[] ValueChangedEventObject;

        public event System.EventHandler GotFocus;
        public event System.EventHandler LostFocus;
        public event System.EventHandler ValueChanged;

        /// <summary>
        /// Handlers are attached and the bounds set before the picker joins the form's Controls, so
        /// it is added already placed.
        /// </summary>
        public DateTimePicker(Form name, int left, int top, int width, int height)
        {
            picker = new System.Windows.Forms.DateTimePicker();

            GotFocusEventObject = new Object[] { this, "GotFocus" };
            LostFocusEventObject = new Object[] { this, "LostFocus" };
            ValueChangedEventObject = new Object[] { this, "ValueChanged" };


            picker.GotFocus += new EventHandler(GotFocusEvent);
            picker.LostFocus += new EventHandler(LostFocusEvent);
            picker.ValueChanged += new EventHandler(ValueChangedEvent);
            picker.Top = top;
            picker.Left = left;
            picker.Width = width;
            picker.Height = height;
            name.Controls.Add(picker);

        }
        #region Events
        /// <summary>
        /// Raises GotFocus only when something is subscribed; the picker's own sender and arguments
        /// are dropped, and handlers get the shared array with null EventArgs.
        /// </summary>
        void GotFocusEvent(object sender, EventArgs e)
        {
            if (GotFocus != null)
            {
                GotFocus(GotFocusEventObject, null);
            }
        }

        void LostFocusEvent(object sender, EventArgs e)
        {
            if (LostFocus != null)
            {
                LostFocus(LostFocusEventObject, null);
            }
        }

        void ValueChangedEvent(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(ValueChangedEventObject, null);
            }
        }
        #endregion Events

        #region Properties
        public string CustomFormat
        {
            get { return picker.CustomFormat; }
            set { picker.CustomFormat = value; }
        }

        public 	double DLLversion
        {
            get { return version; }
        }

        public System.Windows.Forms.DateTimePicker ControlRef
        {
            get { return picker; }
        }
        

        public Boolean Enabled
        {
            get { return picker.Enabled; }
            set { picker.Enabled = value; }

        }

        /// <summary>
        /// A Font is not changed in place: the setter builds a new Font with the current name and
        /// style and the new size in points.
        /// </summary>
        public float FontSize
        {
            get { return picker.Font.Size; }
            set { picker.Font = new Font(picker.Font.Name, value, picker.Font.Style); }
        }
        /// <summary>
        /// Integer form of DateTimePickerFormat (1 Long, 2 Short, 4 Time, 8 Custom); CustomFormat
        /// takes effect only under 8, and the setter casts any int without checking.
        /// </summary>
        public int Format
        {
            get { return (int)picker.Format; }
            set { picker.Format = (DateTimePickerFormat)value; }

        }
        
        public int Height
        {
            get { return picker.Height; }
            set { picker.Height = value; }
        }
        public int Left
        {
            get { return picker.Left; }
            set { picker.Left = value; }

        }
		public bool ShowUpDown
        {
            get { return picker.ShowUpDown; }
            set { picker.ShowUpDown = value; }

        }
		public int Top
        {
            get { return picker.Top; }
            set { picker.Top = value; }

        }

        /// <summary>
        /// Exposed as DateTime ticks in a double. Present-day tick counts are near 6.3e17, above
        /// 2^53, so a double holds them only to the nearest 128 ticks and a written value may read
        /// back rounded. Ticks outside the DateTime range make the setter throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        public 	Double Value
        {
            get { return picker.Value.Ticks; }
            set { picker.Value = new DateTime((long)value); }
        } 
        
        public Boolean Visible
        {
            get { return picker.Visible; }
            set { picker.Visible = value; }
        }

        public int Width
        {
            get { return picker.Width; }
            set { picker.Width = value; }
        }
        #endregion properties

        #region IDisposable Members

        /// <summary>
        /// Detaches the three forwarding handlers, so the wrapper's events stop firing; a new
        /// delegate removes the old one because both name the same method and target. The picker
        /// stays on the form and is not disposed.
        /// </summary>
        public void Dispose()
        {
            picker.GotFocus -= new EventHandler(GotFocusEvent);
            picker.LostFocus -= new EventHandler(LostFocusEvent);
            picker.ValueChanged -= new EventHandler(ValueChangedEvent);
            return;
        }

        #endregion

        public void Focus()
        {
            picker.Focus();
            return;
        }
    }

    /// <summary>
    /// Holds no state; Show passes its arguments straight to Interaction.InputBox and returns its
    /// text.
    /// </summary>
    public class InputBox
    {
        public InputBox()
        {

        }

        public string Show(string prompt, string title, string defaultResponse, int xpos, int ypos)
        {
            return Interaction.InputBox(prompt, title, defaultResponse, xpos, ypos);
        }

        public double DLLversion
        {
            get { return DateTimePicker.version; }
        }

    }
    /// <summary>
    /// Keeps icons in an untyped ArrayList that ControlRef hands out directly.
    /// </summary>
    public class IconList : IDisposable
    {

        System.Collections.ArrayList Ilist;

        public IconList()
        {

            Ilist = new System.Collections.ArrayList();
        }

        public System.Collections.ArrayList ControlRef
        {
            get { return Ilist; }
        }

        public int Count
        {
            get { return Ilist.Count; }
        }
        public double DLLversion
        {
            get { return DateTimePicker.version; }
        }

        /// <summary>
        /// Builds an Icon by reading the icon data from the stream and appends it at the end.
        /// </summary>
        public void Add(System.IO.Stream path)
        {
            Ilist.Add(new System.Drawing.Icon(path));
        }

        public void AddIcon(System.Drawing.Icon icon)
        {
            Ilist.Add(icon);
        }


        public void Clear()
        {
            Ilist.Clear();
        }

        /// <summary>
        /// Add and AddIcon only store Icons, but ControlRef exposes the list, so any other object
        /// placed there makes this cast throw InvalidCastException; an index outside 0 to Count-1
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public System.Drawing.Icon Item(int index)
        {
            return (System.Drawing.Icon)Ilist[index];
        }

        #region IDisposable Members

        /// <summary>
        /// Only drops the list reference: the icons are not disposed, and any later Count, Add,
        /// Clear or Item call throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            Ilist = null;
        }

        #endregion
    }
    /// <summary>
    /// Wraps one notification whose BalloonChanged and ResponseSubmitted events are raised again
    /// with object-array senders.
    /// </summary>
    public class Notification : IDisposable
    {
        private Microsoft.WindowsCE.Forms.Notification notifier;
        object[] BalloonChangedEventObject;
        object[] ResponseSubmittedEventObject;
        public event System.EventHandler BalloonChanged;
        public event System.EventHandler ResponseSubmitted;

        /// <summary>
        /// Last text submitted from the balloon; empty until the first ResponseSubmitted.
        /// </summary>
        string response = "";
        public Notification()
        {
            notifier = new Microsoft.WindowsCE.Forms.Notification();
            BalloonChangedEventObject = new object[] { this, "BalloonChanged" };
            ResponseSubmittedEventObject = new object[] { this, "ResponseSubmitted" };

            notifier.BalloonChanged += new Microsoft.WindowsCE.Forms.BalloonChangedEventHandler(BalloonChangedEvent);
            notifier.ResponseSubmitted += new Microsoft.WindowsCE.Forms.ResponseSubmittedEventHandler(ResponseSubmittedEvent);
        }

        void BalloonChangedEvent(object sender, EventArgs e)
        {
            if (BalloonChanged != null)
            {
                BalloonChanged(BalloonChangedEventObject, null);
            }
        }

        /// <summary>
        /// The response is stored before the event is raised, so a handler can read it through
        /// Response.
        /// </summary>
        void ResponseSubmittedEvent(object sender, Microsoft.WindowsCE.Forms.ResponseSubmittedEventArgs e)
        {
            response = e.Response;
            if (ResponseSubmitted != null)
            {
                ResponseSubmitted(ResponseSubmittedEventObject, null);
            }
        }

        #region IDisposable Members

        /// <summary>
        /// The null check makes repeated calls harmless; after the first call every property except
        /// Response and DLLversion throws NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            if (notifier != null)
            {
                notifier.BalloonChanged -= new Microsoft.WindowsCE.Forms.BalloonChangedEventHandler(BalloonChangedEvent);
                notifier.ResponseSubmitted -= new Microsoft.WindowsCE.Forms.ResponseSubmittedEventHandler(ResponseSubmittedEvent);
                notifier.Dispose();
                notifier = null;
            }
        }

        #endregion


        public string Caption
        {
            get { return notifier.Caption; }
            set { notifier.Caption = value; }
        }

        public bool Critical
        {
            get { return notifier.Critical; }
            set { notifier.Critical = value; }
        }


        public double DLLversion
        {
            get { return DateTimePicker.version; }
        }

        public System.Drawing.Icon Icon
        {
            get { return notifier.Icon; }
            set { notifier.Icon = value; }
        }

        public int InitialDuration
        {
            get { return notifier.InitialDuration; }
            set { notifier.InitialDuration = value; }
        }

        public string Response
        {
            get { return response; }
            set { response = value; }
        }

        public string Text
        {
            get { return notifier.Text; }
            set { notifier.Text = value; }
        }

        public bool Visible
        {
            get { return notifier.Visible; }
            set { notifier.Visible = value; }
        }
    }

    /// <summary>
    /// Adds a new status bar to the given control; disposing the bar also removes it from that
    /// control.
    /// </summary>
    public class StatusBar : IDisposable
    {
        System.Windows.Forms.StatusBar strip;

        public StatusBar(Control FormName)
        {
            strip = new System.Windows.Forms.StatusBar();
            FormName.Controls.Add(strip);
        }

        public System.Windows.Forms.StatusBar ControlRef
        {
            get { return strip; }
        }

        public double DLLversion
        {
            get { return DateTimePicker.version; }
        }

        public string Text
        {
            get { return strip.Text; }
            set { strip.Text = value; }
        }

        public bool Visible
        {
            get { return strip.Visible; }
            set { strip.Visible = value; }
        }

        public void Dispose()
        {
            if (strip != null)
            {
                strip.Dispose();
            }
        }
    }

    /// <summary>
    /// Reports screen size, orientation and scale factors; only the constructor reads state, and
    /// Dispose has nothing to release.
    /// </summary>
    public class Display : IDisposable
    {
        public static object B4P_AutoScale = null;
        double fixX = 1;
        double fixY = 1;
        double scaleX = 1;

        /// <summary>
        /// Each slot is read in turn, and an empty slot makes the cast of null to double throw,
        /// which is caught. Fields read before the failure keep their new value and the rest stay
        /// 1, so with only fixX set to 1.5, FixX is 1.5 while FixY and scaleX remain 1.
        /// </summary>
        public Display()
        {
            try
            {
                fixX = (double)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot("fixX"));
                fixY = (double)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot("fixY"));
                scaleX = (double)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot("scaleX"));
            }
            catch
            { }
        }
        #region IDisposable Members
        public void Dispose()
        {

        }
        #endregion IDisposable Members

        #region Properties
        /// <summary>
        /// True when fixX equals scaleX and the fix factors are not both 1: with fixX 1.5, fixY 1.5
        /// and scaleX 1.5 it is true; with all three at 1 it is false.
        /// </summary>
        public bool AutoScaled
        {
            get { return ((fixX == scaleX) && !((fixX == 1) && (fixY == 1))); }
        }
        public double DLLversion
        {
            get { return DateTimePicker.version; }
        }
        public double FixX
        {
            get { return fixX; }
        }

        public double FixY
        {
            get { return fixY; }
        }

        /// <summary>
        /// Height, Width, NativeHeight and NativeWidth all read the primary screen bounds with no
        /// scale factor applied, so each pair returns the same value.
        /// </summary>
        public int Height
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height; }
        }

        public int NativeHeight
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height; }
        }

        public int NativeWidth
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width; }
        }

        /// <summary>
        /// Converts between degrees and the ScreenOrientation enum, whose steps are 90 degrees:
        /// Angle180 (2) reads as 180. Writing uses integer division, so 270 gives 3, and 100 also
        /// gives 1.
        /// </summary>
        public int Orientation
        {
            get { return (int)Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation * 90; }
            set { Microsoft.WindowsCE.Forms.SystemSettings.ScreenOrientation = (Microsoft.WindowsCE.Forms.ScreenOrientation)(value / 90); }
        }

        public int Width
        {
            get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width; }
        }
        #endregion Properties
    }

    /// <summary>
    /// Creates one splitter on the given control; its constructor also reads the fix factors from
    /// the thread's data slots as Display does.
    /// </summary>
    public class Splitter : IDisposable
    {
        double fixX = 1;
        double fixY = 1;
        System.Windows.Forms.Splitter split;
        public static object B4P_AutoScale = null;
        /// <summary>
        /// When a slot is empty the cast throws and is caught, so the factors keep their starting
        /// value of 1.
        /// </summary>
        public Splitter(System.Windows.Forms.Control name)
        {
            try
            {
                fixX = (double)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot("fixX"));
                fixY = (double)System.Threading.Thread.GetData(System.Threading.Thread.GetNamedDataSlot("fixY"));
            }
            catch
            { }
            split = new System.Windows.Forms.Splitter();
            name.Controls.Add(split);
        }

        public Color BackColor
        {
            get { return split.BackColor; }
            set { split.BackColor = value; }
        }

        public System.Windows.Forms.Splitter ControlRef
        {
            get { return split; }
        }

        public double DLLversion
        {
            get { return DateTimePicker.version; }
        }

        /// <summary>
        /// Integer form of DockStyle: 0 None, 1 Top, 2 Bottom, 3 Left, 4 Right, 5 Fill.
        /// </summary>
        public int Dock
        {
            get { return (int)split.Dock; }
            set { split.Dock = (System.Windows.Forms.DockStyle)value; }
        }

        public bool Enabled
        {
            get { return split.Enabled; }
            set { split.Enabled = value; }
        }

        public int Height
        {
            get { return split.Height; }
            set { split.Height = value; }
        }

        public int Left
        {
            get { return split.Left; }
            set { split.Left = value; }
        }

        /// <summary>
        /// Stored in pixels scaled by fixY and read back divided by it, truncating both ways: with
        /// fixY 2, writing 30 stores 60 and reads 30; with fixY 1.5, writing 25 stores 37 and reads
        /// 24.
        /// </summary>
        public int MinExtra
        {
        get { return (int)(split.MinExtra / fixY);  }
            set { split.MinExtra = (int)(value * fixY); }
        }

        public int MinSize
        {
           get { return (int)(split.MinSize / fixY);  }
            set { split.MinSize = (int)(value * fixY); }
        }

        public int Top
        {
            get { return split.Top; }
            set { split.Top = value; }
        }

        public bool Visible
        {
            get { return split.Visible; }
            set { split.Visible = value; }
        }

        public int Width
        {
            get { return split.Width; }
            set { split.Width = value; }
        }


        #region IDisposable Members

        public void Dispose()
        { //nothing here
        }

        #endregion

        public void BringToFront()
        {
            split.BringToFront();
        }

        /// <summary>
        /// This and the remaining helpers act on whichever control is passed in, not on the
        /// splitter.
        /// </summary>
        public void BringControlToFront(System.Windows.Forms.Control ctl)
        {
            ctl.BringToFront();
        }

        public void ChangeControlParent(System.Windows.Forms.Control control, System.Windows.Forms.Control parent)
        {
            control.Parent = parent;
        }

        public void Focus()
        {
            split.Focus();
        }

        public int GetControlDockStyle(System.Windows.Forms.Control ctl)
        {
            return (int)ctl.Dock;
        }

        public void SendToBack()
        {
            split.SendToBack();
        }

        public void SendControlToBack(System.Windows.Forms.Control ctl)
        {
            ctl.SendToBack();
        }


        public void SetControlDockStyle(System.Windows.Forms.Control ctl, int dockstyle)
        {
            ctl.Dock = (System.Windows.Forms.DockStyle)dockstyle;
        }
    }
}
