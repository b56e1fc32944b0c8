using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DotNetLib.Windows.Forms;

namespace CMS.Ui.Forms.OldListView
{
    /// <summary>How a column takes up the width left over in the list.</summary>
    public enum ColumnScaleStyle
    {
        Normal,
        Spring,
        None
    }

    /// <summary>
    /// The older tree list view of the client (the dictation lists): rows of TreeListNode with
    /// their children, sorted by the view's Comparer, which a click on a column header points at
    /// that column and turns around.
    /// </summary>
    public class BaseTreeListView : ContainerListView
    {
        private ITreeListViewComparer comparer;

        public event EventHandler SelectedIndexChanged;

        public BaseTreeListView()
        {
            SelectedItemsChanged += (s, e) => SelectedIndexChanged?.Invoke(this, e);
            ColumnClick += OnColumnClick;
        }

        /// <summary>The top rows.</summary>
        public ContainerListViewItemCollection Nodes
        {
            get { return Items; }
        }

        public ContainerListViewSelectedItemCollection SelectedNodes
        {
            get { return SelectedItems; }
        }

        /// <summary>Sorts the rows; its Column is the column last clicked.</summary>
        public ITreeListViewComparer Comparer
        {
            get { return comparer; }
            set { comparer = value; }
        }

        public ImageList StateImageList { get; set; }

        public bool ShowRootLines
        {
            get { return ShowRootTreeLines; }
            set { ShowRootTreeLines = value; }
        }

        public bool ShowLines
        {
            get { return ShowTreeLines; }
            set { ShowTreeLines = value; }
        }

        public bool MultiSelect
        {
            get { return AllowMultiSelect; }
            set { AllowMultiSelect = value; }
        }

        public Color RowSelectColor
        {
            get { return ItemSelectedColor; }
            set { ItemSelectedColor = value; }
        }

        public Color RowTrackColor
        {
            get { return ItemTrackingColor; }
            set { ItemTrackingColor = value; }
        }

        public Color ColumnTrackColor
        {
            get { return ColumnTrackingColor; }
            set { ColumnTrackingColor = value; }
        }

        public Color GridLineColor { get; set; }

        public ContextMenuStrip HeaderMenu
        {
            get { return HeaderContextMenu; }
            set { HeaderContextMenu = value; }
        }

        public ContextMenuStrip ItemMenu { get; set; }

        public ColumnHeaderStyle HeaderStyle { get; set; } = ColumnHeaderStyle.Clickable;

        public int ItemHeight { get; set; }

        public bool LabelEdit { get; set; }

        /// <summary>Sorts these rows, and the rows under them, by the Comparer.</summary>
        public void SortTreeListNodes(ContainerListViewItemCollection nodes)
        {
            if (comparer == null)
            {
                return;
            }
            nodes.Sort(comparer);
            foreach (ContainerListViewItem node in nodes)
            {
                SortTreeListNodes(node.Items);
            }
            Invalidate();
        }

        /// <summary>Sorts these rows by this column in this order, which the Comparer keeps.</summary>
        public void SortTreeListNodes(SortOrder sorting, int column, ContainerListViewItemCollection nodes)
        {
            if (comparer != null)
            {
                comparer.Sorting = sorting;
                comparer.Column = column;
            }
            SortTreeListNodes(nodes);
        }

        public void ExpandAll()
        {
            ExpandAll(Nodes);
        }

        private static void ExpandAll(ContainerListViewItemCollection nodes)
        {
            foreach (ContainerListViewItem node in nodes)
            {
                node.Expand();
                ExpandAll(node.Items);
            }
        }

        private void OnColumnClick(object sender, ContainerListViewEventArgs e)
        {
            if (comparer == null || HeaderStyle != ColumnHeaderStyle.Clickable || e.ColumnHeader == null)
            {
                return;
            }
            int column = Columns.IndexOf(e.ColumnHeader);
            comparer.Sorting = comparer.Column == column && comparer.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            comparer.Column = column;
            SortTreeListNodes(Nodes);
        }
    }

    /// <summary>A column of a BaseTreeListView.</summary>
    public class ToggleColumnHeader : ContainerListViewColumnHeader
    {
        /// <summary>The column's place in its list (what the list says; the designer's value is not kept).</summary>
        public new int Index
        {
            get { return base.Index; }
            set { }
        }

        public bool Hovered { get; set; }

        public bool Pressed { get; set; }

        public bool Selected { get; set; }

        public Image Image { get; set; }

        public ColumnScaleStyle ScaleStyle { get; set; }

        public HorizontalAlignment TextAlign { get; set; }
    }

    /// <summary>A row of a BaseTreeListView; Nodes are the rows under it.</summary>
    public class TreeListNode : ContainerListViewItem
    {
        public ContainerListViewItemCollection Nodes
        {
            get { return Items; }
        }

        public TreeListNode ParentNode()
        {
            return ParentItem as TreeListNode;
        }

        /// <summary>Whether the row is shown: setting it expands the rows above it.</summary>
        public bool IsVisible
        {
            get
            {
                for (ContainerListViewItem parent = ParentItem; parent != null; parent = parent.ParentItem)
                {
                    if (!parent.Expanded)
                    {
                        return false;
                    }
                }
                return true;
            }
            set
            {
                if (value)
                {
                    for (ContainerListViewItem parent = ParentItem; parent != null; parent = parent.ParentItem)
                    {
                        parent.Expand();
                    }
                }
            }
        }
    }
}
