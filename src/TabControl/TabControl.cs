/*
 * Wraps a TabControl in a Panel that is added to the given parent, so that position and visibility
 * go to the panel while pages, selection and enabling go to the tab control. Pages are addressed
 * by zero-based index, and an index out of range is left to the TabPages collection to reject.
 * SelectedIndexChanged is raised again as SelectionChanged with an object array of the wrapper and
 * the event name as sender.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TabControl
{
    public class TabControl : IDisposable
    {
        public static object B4P_AutoScale = null;

        #region fields
        Control frm;
        System.Windows.Forms.TabControl tbc;
        Panel pnl = new Panel();
        object[] eventObject;
        #endregion fields

        #region Events
        public event System.EventHandler SelectionChanged;

        private void tbc_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null)
            {
                SelectionChanged(eventObject, null);
            }

        }
        #endregion

        #region Construction
        /// <summary>
        /// The tab control gets the panel's full size but sits at (1,1) inside it; moving the panel
        /// later carries the tab control along.
        /// </summary>
        public TabControl(Control formName, int Left, int Top, int Width, int Height)
        {
            frm = formName;

            pnl = new Panel();
            tbc = new System.Windows.Forms.TabControl();
            pnl.Size = tbc.Size = new Size(Width, Height);
            pnl.Location = new Point(Left, Top);
            tbc.Left = 1;
            tbc.Top = 1;
            eventObject = new object[] { this, "SelectionChanged" };

            tbc.SelectedIndexChanged += new EventHandler(tbc_SelectedIndexChanged);

            pnl.Controls.Add(tbc);
            frm.Controls.Add(pnl);

        }
        #endregion

        #region Add/Modifiy/Remove
        /// <summary>
        /// Moving the control onto a page removes it from its previous parent; Left and Top are
        /// relative to that page.
        /// </summary>
        public void AddControl(Control controlName, int PageIndex, int Left, int Top)
        {
            controlName.Parent = tbc.TabPages[PageIndex];
            controlName.Location = new System.Drawing.Point(Left, Top);
        }

        public void AddTabPage(String Text)
        {
            TabPage myTab = new TabPage();
            myTab.Text = Text;
            tbc.TabPages.Add(myTab);
        }

        public void RemoveTabPage(Int32 PageIndex)
        {
            tbc.TabPages.RemoveAt(PageIndex);
        }

        public int SelectedIndex
        {
            get { return tbc.SelectedIndex; }
            set { tbc.SelectedIndex = value; }
        }

        public void SetColor(int TabPage, Color Color)
        {
            tbc.TabPages[TabPage].BackColor = Color;
        }

        public void SetText(int TabPage, String Text)
        {
            tbc.TabPages[TabPage].Text = Text;
        }

        public int PageCount()
        {
            return tbc.TabPages.Count;
        }
        #endregion

        #region Functions

        public double DLLVersion
        {
            get { return 1.40; }
        }

        /// <summary>
        /// Setting this replaces the instance the other members use, without adding it to the panel
        /// or attaching SelectionChanged to it.
        /// </summary>
        public System.Windows.Forms.TabControl ControlRef
        {
            get { return tbc; }
            set { tbc = value; }
        }

        public void Focus()
        {
            tbc.Focus();
        }

        public void Refresh()
        {
            tbc.Refresh();
        }

        public void BringToFront()
        {
            pnl.BringToFront();
        }
        #endregion Functions

        #region properties
        /// <summary>
        /// Width and Height resize both panel and tab control so they keep matching.
        /// </summary>
        public int Width
        {
            get { return pnl.Width; }
            set { pnl.Width = value; tbc.Width = value; }
        }

        public int Height
        {
            get { return pnl.Height; }
            set { pnl.Height = value; tbc.Height = value; }
        }

        /// <summary>
        /// Left, Top and Visible change only the panel, which carries the tab control with it.
        /// </summary>
        public int Left
        {
            get { return pnl.Left; }
            set { pnl.Left = value; }
        }

        public int Top
        {
            get { return pnl.Top; }
            set { pnl.Top = value; }
        }

        public Boolean Visible
        {
            get { return pnl.Visible; }
            set { pnl.Visible = value; }
        }

        public Boolean Enabled
        {
            get { return tbc.Enabled; }
            set { tbc.Enabled = value; }
        }
        #endregion properties

        #region IDisposable Members
        /// <summary>
        /// Clears subscribers first so no SelectionChanged reaches them while the tab control and
        /// then its panel are disposed.
        /// </summary>
        public void Dispose()
        {

            SelectionChanged = null;
            tbc.Dispose();
            pnl.Dispose();
        }
        #endregion
    }
}
