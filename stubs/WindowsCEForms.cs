// Stand-in for the device's own assembly Microsoft.WindowsCE.Forms, which no registry serves:
// only the members that src/ControlsExDevice calls. It keeps the balloon's state and the
// device-wide screen orientation in memory; no balloon is drawn and no screen is turned.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Microsoft.WindowsCE.Forms
{
    public delegate void BalloonChangedEventHandler(object sender, EventArgs e);
    public delegate void ResponseSubmittedEventHandler(object sender, ResponseSubmittedEventArgs e);

    public class ResponseSubmittedEventArgs : EventArgs
    {
        public ResponseSubmittedEventArgs(string response) { Response = response; }
        public string Response { get; private set; }
    }

    public class Notification : IDisposable
    {
        static readonly List<Notification> shown = new List<Notification>();
        bool visible;

        public event BalloonChangedEventHandler BalloonChanged;
        public event ResponseSubmittedEventHandler ResponseSubmitted;

        public string Caption { get; set; }
        public bool Critical { get; set; }
        public Icon Icon { get; set; }
        public int InitialDuration { get; set; }
        public string Text { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                if (visible == value) return;
                visible = value;
                if (value) shown.Add(this); else shown.Remove(this);
                if (BalloonChanged != null) BalloonChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The device's user answers the balloons on screen: each shown one raises
        /// ResponseSubmitted with the answer and closes.
        /// </summary>
        public static void SubmitResponse(string response)
        {
            foreach (Notification n in shown.ToArray())
            {
                if (n.ResponseSubmitted != null) n.ResponseSubmitted(n, new ResponseSubmittedEventArgs(response));
                n.Visible = false;
            }
        }

        public void Dispose()
        {
            shown.Remove(this);
            visible = false;
        }
    }

    public enum ScreenOrientation { Angle0 = 0, Angle90 = 1, Angle180 = 2, Angle270 = 3 }

    public static class SystemSettings
    {
        public static ScreenOrientation ScreenOrientation { get; set; }
    }
}
