// Stand-in for the outside FormLib library that the catalog program calls: font styles, text
// alignment and context menus of a form's controls, on Windows Forms, with only the members that
// b4p.cs calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FormLib
{
    public class FormLib
    {
        public FormLib(Form form, object program)
        {
        }

        public int alRight { get { return (int)HorizontalAlignment.Right; } }

        public void SetFontStyle(Control control, bool bold, bool italic, bool underline, bool strikeout)
        {
            FontStyle style = (bold ? FontStyle.Bold : 0) | (italic ? FontStyle.Italic : 0)
                | (underline ? FontStyle.Underline : 0) | (strikeout ? FontStyle.Strikeout : 0);
            control.Font = new Font(control.Font, style);
        }

        public void TextAlignment(Control control, int alignment)
        {
            HorizontalAlignment align = (HorizontalAlignment)alignment;
            if (control is Label)
                ((Label)control).TextAlign = align == HorizontalAlignment.Right ? ContentAlignment.TopRight
                    : align == HorizontalAlignment.Center ? ContentAlignment.TopCenter : ContentAlignment.TopLeft;
            else if (control is TextBox)
                ((TextBox)control).TextAlign = align;
        }

        public void AddContextMenu(Control control, System.Windows.Forms.ContextMenu menu) { control.ContextMenu = menu; }
        public void RemoveContextMenu(Control control) { control.ContextMenu = null; }
    }

    public class ContextMenu : IDisposable
    {
        System.Windows.Forms.ContextMenu menu = new System.Windows.Forms.ContextMenu();
        object[] clickObject;
        string selectedText = "";

        public event EventHandler Click;

        public ContextMenu()
        {
            clickObject = new object[] { this, "Click" };
        }

        public System.Windows.Forms.ContextMenu Value { get { return menu; } }

        /// <summary>Adds an item; "-" is a separator.</summary>
        public void AddItem(string text)
        {
            MenuItem item = new MenuItem(text);
            item.Click += delegate
            {
                selectedText = item.Text;
                if (Click != null) Click(clickObject, null);
            };
            menu.MenuItems.Add(item);
        }

        public void RemoveItem(int index) { menu.MenuItems.RemoveAt(index); }
        public int Count { get { return menu.MenuItems.Count; } }

        /// <summary>The text of the item last clicked.</summary>
        public string SelectedText { get { return selectedText; } }

        public void Dispose()
        {
            Click = null;
            menu.Dispose();
        }
    }
}
