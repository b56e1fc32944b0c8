// Stand-in for DevExpress (the tree list lookup editor's popup): the lookup's rows in its tree list;
// clicking a node (or Enter) takes the node's value and closes the popup.
using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemTreeListLookUpEdit
    {
        TreeList treeList;

        /// <summary>The tree list the popup shows the rows in; one is made when none is set.</summary>
        public TreeList TreeList { get { return treeList ?? (treeList = new TreeList()); } set { treeList = value; } }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemTreeListLookUpEdit;
            if (source != null) treeList = source.treeList;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public partial class TreeListLookUpEdit : IPopupControl
    {
        Panel popup;
        bool chosen;
        object chosenValue;

        protected override bool HasNativeDropDown { get { return false; } }
        protected override bool ShowsButton(EditorButton button) { return base.ShowsButton(button) && !IsDropDownButton(button); }

        /// <summary>The popup window: a panel that holds the lookup's tree list.</summary>
        public Control PopupWindow
        {
            get
            {
                // The popup is a plain panel, at least 300 wide and 250 high, holding only the
                // tree list; DevExpress opens a sized popup form for this editor instead, whose
                // size comes from the editor's PopupFormSize setting.
                if (popup == null) popup = new Panel { Size = new Size(Math.Max(Width, 300), 250), BorderStyle = BorderStyle.FixedSingle };
                return popup;
            }
        }

        protected override Control GetPopupControl()
        {
            var window = PopupWindow;
            var tree = Properties.TreeList;
            if (tree.Parent != window)
            {
                tree.MouseUp -= OnTreeMouseUp;
                tree.KeyDown -= OnTreeKeyDown;
                tree.Dock = DockStyle.Fill;
                window.Controls.Add(tree);
                tree.MouseUp += OnTreeMouseUp;
                tree.KeyDown += OnTreeKeyDown;
            }
            chosen = false;
            if (!ReferenceEquals(tree.DataSource, Properties.DataSource)) tree.DataSource = Properties.DataSource;
            if (EditValue != null)
            {
                foreach (var node in TreeList.AllNodes(tree.Nodes))
                    if (RepositoryItemLookUpEditBase.ValuesEqual(RepositoryItemLookUpEditBase.GetFieldValue(tree.GetDataRecordByNode(node), Properties.ValueMember), EditValue)) { tree.FocusedNode = node; break; }
            }
            return window;
        }

        void OnTreeMouseUp(object sender, MouseEventArgs e)
        {
            var hit = Properties.TreeList.CalcHitInfo(e.Location);
            if (e.Button == MouseButtons.Left && hit.Node != null && (hit.HitInfoType == HitInfoType.Cell || hit.HitInfoType == HitInfoType.Row)) Choose();
        }

        void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter) { Choose(); e.Handled = true; }
            else if (e.KeyCode == Keys.Escape) { CancelPopup(); e.Handled = true; }
        }

        void Choose()
        {
            var tree = Properties.TreeList;
            if (tree.FocusedNode == null) return;
            var record = tree.GetDataRecordByNode(tree.FocusedNode);
            chosenValue = record != null ? RepositoryItemLookUpEditBase.GetFieldValue(record, Properties.ValueMember) : tree.FocusedNode.GetValue(0);
            chosen = true;
            ClosePopup();
        }

        protected override object GetPopupValue() { return chosen ? chosenValue : EditValue; }
    }
}
