// Stand-in for DevExpress (DevExpress.XtraEditors): the checked combo box. Its popup is a WinForms
// CheckedListBox of Properties.Items (or of the DataSource's rows); its value is the checked items'
// values joined by the separator, e.g. "1, 3".
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCheckedComboBoxEdit : RepositoryItemPopupContainerEdit
    {
        readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();
        object dataSource;
        string displayMember = string.Empty, valueMember = string.Empty;
        char separatorChar = ',';
        bool syncingItems, itemsStale = true;

        public RepositoryItemCheckedComboBoxEdit()
        {
            items.CollectionChanged += (s, e) => { if (!syncingItems) OnPropertiesChanged(); };
            items.ItemCheckStateChanged += (s, e) => { if (!syncingItems) ItemCheckStateChanged?.Invoke(this, EventArgs.Empty); };
        }

        /// <summary>Raised when an item is checked or unchecked.</summary>
        internal event EventHandler ItemCheckStateChanged;

        public override string EditorTypeName { get { return "CheckedComboBoxEdit"; } }
        public CheckedListBoxItemCollection Items { get { return items; } }
        public char SeparatorChar { get { return separatorChar; } set { separatorChar = value; OnPropertiesChanged(); } }
        public bool AllowMultiSelect { get; set; }
        public bool SelectAllItemVisible { get; set; } = true;
        public string SelectAllItemCaption { get; set; } = "(Select All)";
        public int DropDownRows { get; set; } = 7;
        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? string.Empty; itemsStale = true; GetItems(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? string.Empty; itemsStale = true; GetItems(); } }

        /// <summary>The rows to list; setting it lists them as the items.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is IBindingList) ((IBindingList)dataSource).ListChanged -= OnDataSourceChanged;
                dataSource = value;
                itemsStale = true;
                if (dataSource is IBindingList) ((IBindingList)dataSource).ListChanged += OnDataSourceChanged;
                GetItems();
            }
        }

        void OnDataSourceChanged(object sender, ListChangedEventArgs e) { itemsStale = true; GetItems(); }

        /// <summary>Lists the data source's rows as the items (keeping the check of values listed before) once the data
        /// source or its members have changed, and returns the items: the same items while the rows are the same, so
        /// a caller that ticks them as it walks them is not cut off by a new list.</summary>
        public CheckedListBoxItemCollection GetItems()
        {
            if (dataSource == null || !itemsStale) return items;
            itemsStale = false;
            var lookup = new RepositoryItemLookUpEditBase { DataSource = dataSource, DisplayMember = displayMember, ValueMember = valueMember };
            var checkedValues = items.GetCheckedValues();
            syncingItems = true;
            items.BeginUpdate();
            try
            {
                items.Clear();
                foreach (var row in lookup.GetRows())
                {
                    var value = lookup.GetRowValue(row);
                    items.Add(new CheckedListBoxItem(value, lookup.GetRowDisplayText(row),
                        checkedValues.Any(v => RepositoryItemLookUpEditBase.ValuesEqual(v, value)) ? CheckState.Checked : CheckState.Unchecked));
                }
            }
            finally { items.EndUpdate(); syncingItems = false; }
            OnPropertiesChanged();
            return items;
        }

        /// <summary>The value of the checked items: their values joined by the separator.</summary>
        internal object GetCheckedValue()
        {
            return string.Join(separatorChar + " ", items.GetCheckedValues().Select(v => Convert.ToString(v)));
        }

        /// <summary>Checks the items whose values the value names, and unchecks the others.</summary>
        internal void SetCheckedByValue(object value)
        {
            var names = value == null || value is DBNull ? new string[0]
                : Convert.ToString(value).Split(separatorChar).Select(v => v.Trim()).Where(v => v.Length > 0).ToArray();
            syncingItems = true;
            try
            {
                foreach (CheckedListBoxItem item in items)
                    item.CheckState = names.Contains(Convert.ToString(item.Value)) || Equals(item.Value, value) ? CheckState.Checked : CheckState.Unchecked;
            }
            finally { syncingItems = false; }
        }

        /// <summary>The descriptions of the checked items, joined by the separator.</summary>
        public override string GetDisplayText(Utils.FormatInfo format, object editValue)
        {
            var names = Convert.ToString(editValue).Split(separatorChar).Select(v => v.Trim()).Where(v => v.Length > 0).ToList();
            string text = string.Join(separatorChar + " ", items.Cast<CheckedListBoxItem>().Where(i => names.Contains(Convert.ToString(i.Value))).Select(i => i.ToString()));
            if (text.Length == 0 && !IsNullValue(editValue) && names.Count > 0 && items.Count == 0) text = Convert.ToString(editValue);
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText ?? string.Empty;
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemCheckedComboBoxEdit;
            if (source == null) return;
            separatorChar = source.separatorChar; displayMember = source.displayMember; valueMember = source.valueMember;
            items.Assign(source.items);
            dataSource = source.dataSource;
            itemsStale = true;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class CheckedComboBoxEdit : PopupContainerEdit
    {
        readonly CheckedListBox popupList = new CheckedListBox { CheckOnClick = true, BorderStyle = BorderStyle.None, IntegralHeight = false };
        bool syncing;

        public CheckedComboBoxEdit()
        {
            Properties.ItemCheckStateChanged += (s, e) => { if (syncing) return; ChangeEditValue(Properties.GetCheckedValue(), true); UpdateDisplay(); };
        }

        public override string EditorTypeName { get { return "CheckedComboBoxEdit"; } }
        public new RepositoryItemCheckedComboBoxEdit Properties { get { return (RepositoryItemCheckedComboBoxEdit)base.Properties; } }
        protected override bool IsTextEditorDisabled { get { return true; } }

        /// <summary>Checks every item.</summary>
        public void CheckAll()
        {
            syncing = true;
            try { foreach (CheckedListBoxItem item in Properties.GetItems()) item.CheckState = CheckState.Checked; }
            finally { syncing = false; }
            ChangeEditValue(Properties.GetCheckedValue(), true);
            UpdateDisplay();
        }

        /// <summary>Sets the value and checks the items it names.</summary>
        public void SetEditValue(object value) { EditValue = value; }

        protected override void ShowValue(object value)
        {
            syncing = true;
            try { Properties.SetCheckedByValue(value); }
            finally { syncing = false; }
            base.ShowValue(value);
        }

        protected override Control GetPopupControl()
        {
            syncing = true;
            popupList.Items.Clear();
            foreach (CheckedListBoxItem item in Properties.GetItems()) popupList.Items.Add(item, item.CheckState == CheckState.Checked);
            syncing = false;
            int rows = Math.Min(Math.Max(1, popupList.Items.Count), Math.Max(1, Properties.DropDownRows));
            popupList.Size = new Size(Width, rows * popupList.ItemHeight + 4);
            return popupList;
        }

        /// <summary>Closing the popup takes the checks made in it.</summary>
        protected override object GetPopupValue()
        {
            syncing = true;
            try
            {
                for (int i = 0; i < popupList.Items.Count; i++)
                    ((CheckedListBoxItem)popupList.Items[i]).CheckState = popupList.GetItemCheckState(i);
            }
            finally { syncing = false; }
            return Properties.GetCheckedValue();
        }
    }
}
