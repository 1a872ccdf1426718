// The program's own controls: Windows Forms controls that know their name and run the program's
// subs, found by that name, when they are clicked or closed.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Dbasic.EnhancedControls
{
    public class CEnhancedForm : Form
    {
        b4p program;
        public string name;
        public Graphics graphics;

        public CEnhancedForm(b4p program)
        {
            this.program = program;
            // Forms fill the screen: the program lays out from the screen's size.
            StartPosition = FormStartPosition.Manual;
            Bounds = Screen.PrimaryScreen.Bounds;
            BackgroundImage = new Bitmap(Width, Height);
            graphics = Graphics.FromImage(BackgroundImage);
        }

        public string propName { get { return name; } }

        public void AddEvents()
        {
            FormClosing += CloseRequested;
        }

        // The main form runs its close sub and ends the program; another form is hidden instead,
        // runs its close sub, and can be shown again.
        void CloseRequested(object sender, FormClosingEventArgs e)
        {
            if (this == program.mainForm)
            {
                CEnhancedObject.RunSub(program, name + "_close");
                program.CloseProgram();
            }
            else if (!program.quitFlag)
            {
                e.Cancel = true;
                Hide();
                CEnhancedObject.RunSub(program, name + "_close");
            }
        }

        /// <summary>The first form shown is the main form, which the program then runs.</summary>
        public void show()
        {
            if (program.mainForm == null) program.mainForm = program.shownForm = this;
            Show();
            BringToFront();
        }

        public void close()
        {
            Close();
        }
    }

    public class CEnhancedPanel : Panel
    {
        b4p program;
        public string name;
        public CEnhancedPanel(b4p program) { this.program = program; }
        public string propName { get { return name; } }
        public void AddEvents() { Click += delegate { CEnhancedObject.RunSub(program, name + "_click"); }; }
    }

    public class CEnhancedCheckBox : CheckBox
    {
        b4p program;
        public string name;
        public CEnhancedCheckBox(b4p program) { this.program = program; }
        public string propName { get { return name; } }
        public void AddEvents() { Click += delegate { CEnhancedObject.RunSub(program, name + "_click"); }; }
    }

    public class CEnhancedButton : Button
    {
        b4p program;
        public string name;
        public CEnhancedButton(b4p program) { this.program = program; }
        public string propName { get { return name; } }
        public void AddEvents() { Click += delegate { CEnhancedObject.RunSub(program, name + "_click"); }; }
    }

    public class CEnhancedTextBox : TextBox
    {
        b4p program;
        public string name;
        public CEnhancedTextBox(b4p program) { this.program = program; }
        public string propName { get { return name; } }
        public bool multiline { get { return Multiline; } set { Multiline = value; ScrollBars = value ? ScrollBars.Vertical : ScrollBars.None; } }
        public void AddEvents() { Click += delegate { CEnhancedObject.RunSub(program, name + "_click"); }; }
    }

    public class CEnhancedLabel : Label
    {
        public string name;
        public CEnhancedLabel(b4p program) { }
        public string propName { get { return name; } }

        /// <summary>A transparent label shows its parent's background.</summary>
        public bool Transparent
        {
            get { return BackColor == Color.Transparent; }
            set { if (value) BackColor = Color.Transparent; }
        }
    }

    public class CEnhancedMenu : MenuItem
    {
        b4p program;
        public string name;
        public CEnhancedMenu(b4p program) { this.program = program; }
        public string propName { get { return name; } }

        /// <summary>Puts the item in the named form's main menu or under the named menu; "-" is a separator.</summary>
        public void AddToObject(string parentName)
        {
            object parent = program.htControls[parentName];
            if (parent is Form)
            {
                Form form = (Form)parent;
                if (form.Menu == null) form.Menu = new MainMenu();
                form.Menu.MenuItems.Add(this);
            }
            else ((MenuItem)parent).MenuItems.Add(this);
        }

        public void AddEvents() { Click += delegate { CEnhancedObject.RunSub(program, name + "_click"); }; }
    }
}
