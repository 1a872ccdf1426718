// Stand-in for the outside WebBrowser library that the catalog program calls. A renderer is not
// rebuilt here (Mono's own WebBrowser has no engine on these machines): the document's HTML is
// shown as plain text in a read-only multi-line text box, and the browser is never busy.
using System;
using System.Windows.Forms;

namespace WebBrowser
{
    public class WebBrowser : IDisposable
    {
        TextBox box = new TextBox();

        public WebBrowser(Control parent, int left, int top, int width, int height)
        {
            box.Multiline = true;
            box.ReadOnly = true;
            box.ScrollBars = ScrollBars.Vertical;
            box.SetBounds(left, top, width, height);
            parent.Controls.Add(box);
        }

        public TextBox ControlRef { get { return box; } }
        public string DocumentText { get { return box.Text; } set { box.Text = value; } }
        public bool IsBusy { get { return false; } }
        public void Refresh() { box.Refresh(); }
        public void Dispose() { box.Dispose(); }
    }
}
