// Stand-in for the outside TreeView library that the catalog program calls: a tree on a parent
// control, built on Windows Forms' TreeView, with only the members that b4p.cs calls. Like the
// device's native tree, a node's text stops at its first NUL character.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace TreeView
{
    public class TreeView : IDisposable
    {
        System.Windows.Forms.TreeView tree = new System.Windows.Forms.TreeView();
        ImageList images = new ImageList();
        object[] afterSelectObject;
        string action = "unknown";

        public event EventHandler AfterSelect;

        public TreeView(Control parent, int left, int top, int width, int height)
        {
            afterSelectObject = new object[] { this, "AfterSelect" };
            tree.SetBounds(left, top, width, height);
            tree.HideSelection = false;
            tree.AfterSelect += delegate(object sender, TreeViewEventArgs e)
            {
                action = e.Action.ToString().ToLower();
                if (AfterSelect != null) AfterSelect(afterSelectObject, null);
            };
            parent.Controls.Add(tree);
        }

        /// <summary>
        /// Windows Forms keeps a NUL inside a node's text, so this stub cuts the text at the first
        /// NUL to match the native tree control, whose strings end there. AddNewNode on both
        /// TreeView and Node passes its text through here.
        /// </summary>
        internal static string Cut(string text)
        {
            int nul = text.IndexOf('\0');
            return nul < 0 ? text : text.Substring(0, nul);
        }

        public System.Windows.Forms.TreeView ControlRef { get { return tree; } }
        public int Height { get { return tree.Height; } set { tree.Height = value; } }
        public void Focus() { tree.Focus(); }
        public void Refresh() { tree.Refresh(); }

        public void AddImage2(Image image) { images.Images.Add(image); }

        /// <summary>Whether the images added with AddImage2 are shown.</summary>
        public bool ImageMode
        {
            get { return tree.ImageList != null; }
            set { tree.ImageList = value ? images : null; }
        }

        public int ImageIndex { get { return tree.ImageIndex; } set { tree.ImageIndex = value; } }
        public int SelectedImageIndex { get { return tree.SelectedImageIndex; } set { tree.SelectedImageIndex = value; } }
        public bool ShowLines { get { return tree.ShowLines; } set { tree.ShowLines = value; } }
        public int Indent { get { return tree.Indent; } set { tree.Indent = value; } }

        public TreeNode AddNewNode(string text) { return tree.Nodes.Add(Cut(text)); }
        public void RemoveNode(TreeNode node) { node.Remove(); }
        public void InsertNode(int index, TreeNode node) { tree.Nodes.Insert(index, node); }
        public TreeNode GetNode(int index) { return tree.Nodes[index]; }
        public int Count { get { return tree.Nodes.Count; } }

        public void RemoveAllNodes() { tree.Nodes.Clear(); }

        public void CollapseAll() { tree.CollapseAll(); }
        public void ExpandAll() { tree.ExpandAll(); }
        public TreeNode SelectedNode { get { return tree.SelectedNode; } }
        public string SelectedText { get { return tree.SelectedNode == null ? "" : tree.SelectedNode.Text; } }

        /// <summary>How the last selection was made, lower-case: "bymouse", "bykeyboard", "unknown", ...</summary>
        public string Action { get { return action; } }

        public void Dispose()
        {
            AfterSelect = null;
            tree.Dispose();
        }
    }

    /// <summary>A handle on one TreeNode.</summary>
    public class Node
    {
        public TreeNode Value { get; set; }
        public string Text { get { return Value.Text; } }
        public TreeNode Parent { get { return Value.Parent; } }
        public int Count { get { return Value.Nodes.Count; } }
        public bool IsRoot { get { return Value.Parent == null; } }
        public TreeNode AddNewNode(string text) { return Value.Nodes.Add(TreeView.Cut(text)); }
        public int ImageIndex { get { return Value.ImageIndex; } set { Value.ImageIndex = value; } }
        public int SelectedImageIndex { get { return Value.SelectedImageIndex; } set { Value.SelectedImageIndex = value; } }
        public void Expand() { Value.Expand(); }
    }
}
