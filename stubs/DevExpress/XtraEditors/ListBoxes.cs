// Stand-in for DevExpress (DevExpress.XtraEditors): list boxes on the WinForms ListBox and
// CheckedListBox. The checked list box keeps its items (values with descriptions and check states) in
// Items and shows them.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    /// <summary>
    /// The plain list box maps SortOrder onto Sorted and reapplies Appearance on each change. The
    /// checked one keeps its own items, rebuilds them from the data source with previously checked
    /// values still checked, copies them into the WinForms list on every change, and passes check
    /// states both ways; the syncing flag stops each side echoing the other.
    /// </summary>
    public class ListBoxControl : ListBox, System.ComponentModel.ISupportInitialize
    {
        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }
        readonly UserLookAndFeel lookAndFeel;
        readonly AppearanceObject appearance = new AppearanceObject();
        SortOrder sortOrder;

        public ListBoxControl()
        {
            lookAndFeel = new UserLookAndFeel(this);
            IntegralHeight = false;
            appearance.Changed += (s, e) => AppearanceApplier.Apply(this, appearance);
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public AppearanceObject Appearance { get { return appearance; } }
        /// <summary>
        /// Stored only; this stub never highlights the item under the mouse, as the DevExpress
        /// control does.
        /// </summary>
        public bool HotTrackItems { get; set; }
        public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; Sorted = value != SortOrder.None; } }
    }

    /// <summary>
    /// Derives from the WinForms CheckedListBox in this stub, unlike the DevExpress control.
    /// </summary>
    public class CheckedListBoxControl : CheckedListBox
    {
        readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();
        readonly UserLookAndFeel lookAndFeel;
        object dataSource;
        string displayMember = string.Empty, valueMember = string.Empty;
        bool syncing;

        /// <summary>Raised after an item's check state changed.</summary>
        public new event Controls.ItemCheckEventHandler ItemCheck;

        public CheckedListBoxControl()
        {
            lookAndFeel = new UserLookAndFeel(this);
            IntegralHeight = false;
            items.CollectionChanged += (s, e) => { if (!syncing) ShowItems(); };
            items.ItemCheckStateChanged += (s, e) =>
            {
                if (syncing) return;
                int index = items.IndexOf(s);
                if (index >= 0 && index < base.Items.Count) base.SetItemCheckState(index, ((CheckedListBoxItem)s).CheckState);
            };
        }

        public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
        public new CheckedListBoxItemCollection Items { get { return items; } }
        public bool HotTrackItems { get; set; }
        public SortOrder SortOrder { get; set; }

        /// <summary>The rows to list; each becomes an item with its ValueMember value and DisplayMember text.</summary>
        public new object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is IBindingList) ((IBindingList)dataSource).ListChanged -= OnDataSourceChanged;
                dataSource = value;
                if (dataSource is IBindingList) ((IBindingList)dataSource).ListChanged += OnDataSourceChanged;
                LoadDataSource();
            }
        }

        public new string DisplayMember { get { return displayMember; } set { displayMember = value ?? string.Empty; LoadDataSource(); } }
        public new string ValueMember { get { return valueMember; } set { valueMember = value ?? string.Empty; LoadDataSource(); } }

        void OnDataSourceChanged(object sender, ListChangedEventArgs e) { LoadDataSource(); }

        void LoadDataSource()
        {
            if (dataSource == null) return;
            var lookup = new RepositoryItemLookUpEditBase { DataSource = dataSource, DisplayMember = displayMember, ValueMember = valueMember };
            var checkedValues = items.GetCheckedValues();
            items.BeginUpdate();
            items.Clear();
            foreach (var row in lookup.GetRows())
            {
                var value = lookup.GetRowValue(row);
                items.Add(new CheckedListBoxItem(value, lookup.GetRowDisplayText(row), checkedValues.Contains(value) ? CheckState.Checked : CheckState.Unchecked));
            }
            items.EndUpdate();
        }

        void ShowItems()
        {
            syncing = true;
            try
            {
                BeginUpdate();
                base.Items.Clear();
                foreach (CheckedListBoxItem item in items) base.Items.Add(item, item.CheckState);
                Sorted = SortOrder != SortOrder.None;
                EndUpdate();
            }
            finally { syncing = false; }
        }

        protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
        {
            base.OnItemCheck(ice);
            if (syncing) return;
            var item = base.Items[ice.Index] as CheckedListBoxItem;
            if (item == null) return;
            syncing = true;
            try { item.CheckState = ice.NewValue; }
            finally { syncing = false; }
            ItemCheck?.Invoke(this, new Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
        }

        public new void SetItemCheckState(int index, CheckState value) { items[index].CheckState = value; }
        public void CheckAll() { foreach (CheckedListBoxItem item in items) item.CheckState = CheckState.Checked; }
    }
}
