/*
 * Commands are grouped under eight fixed function nodes, built in the constructor and each given
 * its array position as SortIndex. SetNode, SetFileData and RemoveNode change the command nodes
 * beneath them, and GetFileData collects every command node's Tag in tree order for saving. Load
 * sends a file that was read back through SetFileData. AddNode picks the parent by matching
 * FunctionCode and creates the child from the parent's own class, so a node's DefaultTitle depends
 * on its function. Dropping a dragged command node on the same tree only selects it and raises
 * NodeDuplicateEvent, so the subscriber does the copying.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CommsTest.Calveto;
using CommsTest.Properties;

namespace CommsTest.Ctrl
{
    /// <summary>
    /// The command list: one node per function (level 0, its Tag a default command of that
    /// function) holding the saved commands (level 1, Tag = the command, text = its title or its
    /// default title). Dragging a command and dropping it on the tree duplicates it.
    /// </summary>
    public class CommsTestTreeView : TreeView
    {
        /// <summary>Raised when a command is dropped; the dropped command is selected.</summary>
        public event Action NodeDuplicateEvent;

        public CommsTestTreeView()
        {
            // The sorter is in place before any node is added, so the Sort calls in SetNode and
            // SetFileData use it.
            TreeViewNodeSorter = new NodeSorter();
            var categories = new CommsTestTreeViewNode[]
            {
                new CommsTestTreeViewNodeReadCoils(),
                new CommsTestTreeViewNodeReadInputDiscretes(),
                new CommsTestTreeViewNodeReadMultipleRegisters(),
                new CommsTestTreeViewNodeWriteCoil(),
                new CommsTestTreeViewNodeDiagnostics(),
                new CommsTestTreeViewNodeForceMultipleCoils(),
                new CommsTestTreeViewNodeWriteMultipleRegisters(),
                new CommsTestTreeViewNodeOriginal(),
            };
            // SortIndex follows the array above. Read coils gets 0 and the last entry gets 7.
            for (int i = 0; i < categories.Length; i++)
            {
                categories[i].SortIndex = i;
            }
            Nodes.AddRange(categories);
        }

        /// <summary>The command of the selected node (a default one for a function node).</summary>
        public TestCommand SelectedCommand => SelectedNode?.Tag as TestCommand;

        /// <summary>The title of the selected command.</summary>
        public string Title => SelectedCommand?.Title ?? "";

        public bool IsSelectedTreeNodeLevel(int level)
        {
            return SelectedNode != null && SelectedNode.Level == level;
        }

        public void ClearSelectNode()
        {
            SelectedNode = null;
        }

        /// <summary>
        /// Updates the selected command node, or with none selected adds a copy of the command under
        /// its function.
        /// </summary>
        public void SetNode(string title, TestCommand command)
        {
            // The title goes into the command before it is stored or copied, so both the node's
            // Tag and the deep copy carry it.
            command.Title = title;
            CommsTestTreeViewNode node;
            // With a command node selected, its Tag becomes the caller's own object, not a copy.
            // With a function node or nothing selected, a deep copy is added, so the caller's
            // object stays separate from the stored one.
            if (IsSelectedTreeNodeLevel(1))
            {
                node = (CommsTestTreeViewNode)SelectedNode;
                node.Tag = command;
            }
            else
            {
                // AddNode uses First, so a command whose FunctionCode matches no function node
                // throws here.
                node = AddNode((TestCommand)Mac.DeepCopyUtils.DeepCopy(command));
            }
            // An empty or null title shows the node class's DefaultTitle, while command.Title
            // itself stays empty.
            node.Text = string.IsNullOrEmpty(title) ? node.DefaultTitle : title;
            Sort();
        }

        public void RemoveNode(TestCommand command)
        {
            // The match is by reference, so only the node holding that exact object is removed. If
            // no node holds it, nothing happens.
            CommandNodes().FirstOrDefault(node => node.Tag == command)?.Remove();
        }

        public FileDatas GetFileData()
        {
            // Commands come out function by function in tree order, and in child order within each
            // function.
            return new FileDatas { CommandList = CommandNodes().Select(node => (TestCommand)node.Tag).ToList() };
        }

        public void SetFileData(FileDatas fileDatas)
        {
            // Function nodes are kept and only their children are cleared, so loading replaces
            // every command rather than merging.
            foreach (TreeNode category in Nodes)
            {
                category.Nodes.Clear();
            }
            foreach (TestCommand command in fileDatas.CommandList)
            {
                command.InitEditFrame();
                var node = AddNode(command);
                // Loaded command objects become the Tags directly and are not copied, unlike the
                // path through SetNode.
                node.Text = string.IsNullOrEmpty(command.Title) ? node.DefaultTitle : command.Title;
            }
            Sort();
        }

        public void Save()
        {
            using (var dialog = new SaveFileDialog { Title = Resources.FileSaveTitle, Filter = "XML (*.xml)|*.xml|All files (*.*)|*.*" })
            {
                ActController2.Calveto.FileDriver.WriteSelectFile(GetFileData(), dialog);
            }
        }

        public void Load()
        {
            using (var dialog = new OpenFileDialog { Title = Resources.FileOpenTitle, Filter = "XML (*.xml)|*.xml|All files (*.*)|*.*" })
            {
                FileDatas fileDatas = null;
                // Only an OK result replaces the tree. A cancelled dialog leaves the current
                // commands as they are.
                if (ActController2.Calveto.FileDriver.ReadSelectFile(ref fileDatas, dialog) == DialogResult.OK)
                {
                    SetFileData(fileDatas);
                }
            }
        }

        private IEnumerable<CommsTestTreeViewNode> CommandNodes()
        {
            return Nodes.Cast<TreeNode>().SelectMany(category => category.Nodes.Cast<CommsTestTreeViewNode>());
        }

        /// <summary>A node of the function's own node class, under that function's node.</summary>
        private CommsTestTreeViewNode AddNode(TestCommand command)
        {
            // The cast holds because the constructor adds only CommsTestTreeViewNode subclasses at
            // the top level.
            var category = Nodes.Cast<CommsTestTreeViewNode>().First(node => node.FunctionCode == command.FunctionCode);
            // Each function node class needs a public parameterless constructor for this to work.
            var node = (CommsTestTreeViewNode)Activator.CreateInstance(category.GetType());
            node.Tag = command;
            category.Nodes.Add(node);
            // The parent is expanded so the new command is visible right away.
            category.Expand();
            return node;
        }

        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            bool selected = (e.State & TreeNodeStates.Selected) != 0;
            // The bold font is created on each draw and disposed at the end. The reference check
            // means the control's own Font is never disposed.
            Font font = e.Node.Level == 0 ? new Font(Font, FontStyle.Bold) : Font;
            // The width is the measured text plus 4 pixels, so the highlight covers the label only
            // and not the whole row.
            Rectangle bounds = new Rectangle(e.Bounds.X, e.Bounds.Y, TextRenderer.MeasureText(e.Node.Text, font).Width + 4, e.Bounds.Height);
            if (selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, bounds);
            }
            TextRenderer.DrawText(e.Graphics, e.Node.Text, font, bounds, selected ? SystemColors.HighlightText : ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            if (font != Font)
            {
                font.Dispose();
            }
            base.OnDrawNode(e);
        }

        protected override void OnItemDrag(ItemDragEventArgs e)
        {
            // Only command nodes start a drag. Function nodes do not.
            if (e.Item is CommsTestTreeViewNode node && node.Level == 1)
            {
                DoDragDrop(new DragDropInfo(node), DragDropEffects.Copy);
            }
            base.OnItemDrag(e);
        }

        protected override void OnDragEnter(DragEventArgs e)
        {
            // Copy is offered only for DragDropInfo data, so other drops show the no-drop cursor.
            e.Effect = e.Data.GetDataPresent(typeof(DragDropInfo)) ? DragDropEffects.Copy : DragDropEffects.None;
            base.OnDragEnter(e);
        }

        protected override void OnDragDrop(DragEventArgs e)
        {
            // The drop is taken only when the dragged node belongs to this tree, and where it
            // lands does not matter. The handler finds the command through SelectedCommand.
            if (e.Data.GetData(typeof(DragDropInfo)) is DragDropInfo info && info.Control.TreeView == this)
            {
                SelectedNode = info.Control;
                NodeDuplicateEvent?.Invoke();
            }
            base.OnDragDrop(e);
        }
    }
}
