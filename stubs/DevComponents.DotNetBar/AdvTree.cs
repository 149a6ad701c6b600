// 替身（stand-in）：DevComponents AdvTree，按课程小节列表的用法，建在 ListView 上。
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public enum eSelectionStyle { FullRowSelect }

    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node)
        {
            Node = node;
        }

        public Node Node { get; private set; }
    }

    public class Cell
    {
        public Cell(string text)
        {
            Text = text;
        }

        public string Text { get; set; }
    }

    public class Node
    {
        public Node(string text)
        {
            Text = text;
            Cells = new List<Cell>();
        }

        public string Text { get; set; }
        public List<Cell> Cells { get; private set; }
        public object Tag { get; set; }
    }

    public class ColumnWidth
    {
        public int Absolute { get; set; }
    }

    public class ColumnHeader
    {
        public ColumnHeader()
        {
            Width = new ColumnWidth();
        }

        public string Name { get; set; }
        public string Text { get; set; }
        public ColumnWidth Width { get; private set; }
    }

    public class NodeConnector
    {
        public Color LineColor { get; set; }
    }

    public class NodeCollection : Collection<Node>
    {
        private readonly ListView _listView;

        internal NodeCollection(ListView listView)
        {
            _listView = listView;
        }

        /// <summary>
        /// Only inserts and Clear reach the list view, and row texts are copied once when a node is
        /// added, so a replaced, removed or edited node keeps its old row, whereas AdvTree redraws
        /// on these changes.
        /// </summary>
        protected override void InsertItem(int index, Node node)
        {
            base.InsertItem(index, node);
            var texts = new[] { node.Text }.Concat(node.Cells.Select(c => c.Text)).ToArray();
            _listView.Items.Insert(index, new ListViewItem(texts));
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            _listView.Items.Clear();
        }
    }

    /// <summary>多列的节点列表：每个节点一行，第一列是节点文字，其后是它的单元格</summary>
    public class AdvTree : Control, ISupportInitialize
    {
        private readonly ListView _listView = new ListView
        {
            View = View.Details,
            FullRowSelect = true,
            HideSelection = false,
            MultiSelect = false,
            Dock = DockStyle.Fill,
            HeaderStyle = ColumnHeaderStyle.Nonclickable
        };

        public AdvTree()
        {
            BackgroundStyle = new ElementStyle();
            Columns = new List<ColumnHeader>();
            Nodes = new NodeCollection(_listView);
            _listView.MouseDoubleClick += (s, e) =>
            {
                var hit = _listView.HitTest(e.Location);
                if (hit.Item != null && NodeDoubleClick != null)
                {
                    NodeDoubleClick(this, new TreeNodeMouseEventArgs(Nodes[hit.Item.Index]));
                }
            };
            Controls.Add(_listView);
        }

        public event TreeNodeMouseEventHandler NodeDoubleClick;

        public ElementStyle BackgroundStyle { get; private set; }
        public List<ColumnHeader> Columns { get; private set; }
        public NodeCollection Nodes { get; private set; }
        public int ExpandWidth { get; set; }
        public int Indent { get; set; }
        public NodeConnector NodesConnector { get; set; }
        public ElementStyle NodeStyle { get; set; }
        public string PathSeparator { get; set; }
        public eSelectionStyle SelectionBoxStyle { get; set; }

        public bool GridRowLines
        {
            get { return _listView.GridLines; }
            set { _listView.GridLines = value; }
        }

        public int SelectedIndex
        {
            get { return _listView.SelectedIndices.Count > 0 ? _listView.SelectedIndices[0] : -1; }
            set
            {
                if (value < 0 || value >= _listView.Items.Count) return;
                _listView.Items[value].Selected = true;
                _listView.Items[value].Focused = true;
                _listView.EnsureVisible(value);
            }
        }

        public void BeginInit()
        {
        }

        /// <summary>
        /// Columns are copied into the list view only here, so columns added after EndInit never
        /// show, unlike AdvTree.
        /// </summary>
        public void EndInit()
        {
            _listView.Columns.Clear();
            foreach (var column in Columns)
            {
                _listView.Columns.Add(column.Text, column.Width.Absolute);
            }
        }
    }
}
