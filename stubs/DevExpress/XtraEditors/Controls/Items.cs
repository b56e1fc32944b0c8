// Stand-in for DevExpress (DevExpress.XtraEditors.Controls): the item lists of combo boxes, lookups,
// list boxes and radio groups.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>A list of items that tells its owner when it changes.</summary>
    public class ListItemCollection : CollectionBase
    {
        int updateCount;
        public event EventHandler CollectionChanged;

        protected void OnChanged() { if (updateCount == 0) CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void OnInsertComplete(int index, object value) { OnChanged(); }
        protected override void OnRemoveComplete(int index, object value) { OnChanged(); }
        protected override void OnSetComplete(int index, object oldValue, object newValue) { OnChanged(); }
        protected override void OnClearComplete() { OnChanged(); }

        public void BeginUpdate() { updateCount++; }
        public void EndUpdate() { if (--updateCount == 0) OnChanged(); }

        public object this[int index] { get { return List[index]; } set { List[index] = value; } }
        public virtual int Add(object item) { return List.Add(item); }
        public virtual void AddRange(ICollection items)
        {
            BeginUpdate();
            try { foreach (var item in items) Add(item); }
            finally { EndUpdate(); }
        }
        public void AddRange(object[] items) { AddRange((ICollection)items); }
        public void Insert(int index, object item) { List.Insert(index, item); }
        public void Remove(object item) { List.Remove(item); }
        public bool Contains(object item) { return List.Contains(item); }
        public int IndexOf(object item) { return List.IndexOf(item); }
        public void Assign(ListItemCollection source)
        {
            BeginUpdate();
            try { Clear(); foreach (var item in source) List.Add(item); }
            finally { EndUpdate(); }
        }
    }

    public class ComboBoxItemCollection : ListItemCollection
    {
        public ComboBoxItemCollection() { }
        /// <summary>
        /// The owner argument is ignored in this stub, unlike DevExpress, where the item collection
        /// is tied to the editor properties that own it.
        /// </summary>
        public ComboBoxItemCollection(object owner) { }
    }

    public class ComboBoxItem
    {
        public ComboBoxItem() { }
        public ComboBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public override string ToString() { return Convert.ToString(Value); }
    }

    public class ImageComboBoxItem
    {
        public ImageComboBoxItem() : this(string.Empty, null, -1) { }
        public ImageComboBoxItem(object value) : this(Convert.ToString(value), value, -1) { }
        public ImageComboBoxItem(string description, int imageIndex) : this(description, description, imageIndex) { }
        public ImageComboBoxItem(string description, object value) : this(description, value, -1) { }
        public ImageComboBoxItem(string description, object value, int imageIndex) { Description = description; Value = value; ImageIndex = imageIndex; }
        public string Description { get; set; }
        public object Value { get; set; }
        public int ImageIndex { get; set; }
        public override string ToString() { return Description ?? Convert.ToString(Value); }
    }

    public class ImageComboBoxItemCollection : ComboBoxItemCollection
    {
        public new ImageComboBoxItem this[int index] { get { return (ImageComboBoxItem)List[index]; } set { List[index] = value; } }
        public int Add(ImageComboBoxItem item) { return base.Add(item); }
        public void AddRange(ImageComboBoxItem[] items) { base.AddRange(items); }
        public ImageComboBoxItem GetItem(object value)
        {
            return InnerList.Cast<ImageComboBoxItem>().FirstOrDefault(i => Equals(i.Value, value));
        }
    }

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo() : this(string.Empty, string.Empty) { }
        public LookUpColumnInfo(string fieldName) : this(fieldName, fieldName) { }
        public LookUpColumnInfo(string fieldName, string caption) : this(fieldName, caption, 20) { }
        public LookUpColumnInfo(string fieldName, int width) : this(fieldName, fieldName, width) { }
        public LookUpColumnInfo(string fieldName, string caption, int width)
            : this(fieldName, caption, width, FormatType.None, string.Empty, true, HorzAlignment.Default) { }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, ColumnSortOrder.None) { }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder)
            : this(fieldName, caption, width, formatType, formatString, visible, alignment, sortOrder, DefaultBoolean.Default) { }
        public LookUpColumnInfo(string fieldName, string caption, int width, FormatType formatType, string formatString, bool visible, HorzAlignment alignment, ColumnSortOrder sortOrder, DefaultBoolean allowSort)
        {
            FieldName = fieldName; Caption = caption; Width = width; Visible = visible; Alignment = alignment;
            SortOrder = sortOrder; AllowSort = allowSort;
            FormatType = formatType; FormatString = formatString;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
        public int Width { get; set; }
        public bool Visible { get; set; }
        public HorzAlignment Alignment { get; set; }
        public ColumnSortOrder SortOrder { get; set; }
        public DefaultBoolean AllowSort { get; set; }
        public FormatType FormatType { get; set; }
        public string FormatString { get; set; }
    }

    public class LookUpColumnInfoCollection : System.Collections.ObjectModel.Collection<LookUpColumnInfo>
    {
        public event EventHandler CollectionChanged;
        protected override void InsertItem(int index, LookUpColumnInfo item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void AddRange(LookUpColumnInfo[] columns) { foreach (var column in columns) Add(column); }
        public LookUpColumnInfo this[string fieldName] { get { return this.FirstOrDefault(c => c.FieldName == fieldName); } }
        public int VisibleCount { get { return this.Count(c => c.Visible); } }
    }

    public class ListBoxItem
    {
        public ListBoxItem() { }
        public ListBoxItem(object value) { Value = value; }
        public object Value { get; set; }
        public object Tag { get; set; }
        public override string ToString() { return Convert.ToString(Value); }
    }

    public class CheckedListBoxItem : ListBoxItem
    {
        CheckState checkState;
        public event EventHandler CheckStateChanged;

        public CheckedListBoxItem() { }
        public CheckedListBoxItem(object value) : base(value) { }
        public CheckedListBoxItem(object value, bool isChecked) : base(value) { checkState = isChecked ? CheckState.Checked : CheckState.Unchecked; }
        public CheckedListBoxItem(object value, CheckState checkState) : base(value) { this.checkState = checkState; }
        public CheckedListBoxItem(object value, string description) : base(value) { Description = description; }
        public CheckedListBoxItem(object value, string description, CheckState checkState) : this(value, description) { this.checkState = checkState; }
        public CheckedListBoxItem(object value, string description, CheckState checkState, bool enabled) : this(value, description, checkState) { Enabled = enabled; }

        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public CheckState CheckState
        {
            get { return checkState; }
            set { if (checkState == value) return; checkState = value; CheckStateChanged?.Invoke(this, EventArgs.Empty); }
        }
        public override string ToString() { return string.IsNullOrEmpty(Description) ? base.ToString() : Description; }
    }

    public class CheckedListBoxItemCollection : ListItemCollection, IEnumerable<CheckedListBoxItem>
    {
        IEnumerator<CheckedListBoxItem> IEnumerable<CheckedListBoxItem>.GetEnumerator() { return InnerList.Cast<CheckedListBoxItem>().GetEnumerator(); }

        public new CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)List[index]; } set { List[index] = value; } }

        /// <summary>The item holding this value, or null.</summary>
        public CheckedListBoxItem this[object value] { get { return InnerList.Cast<CheckedListBoxItem>().FirstOrDefault(i => Equals(i.Value, value)); } }

        public override int Add(object item)
        {
            var checkedItem = item as CheckedListBoxItem ?? new CheckedListBoxItem(item);
            checkedItem.CheckStateChanged -= OnItemChanged;
            checkedItem.CheckStateChanged += OnItemChanged;
            return List.Add(checkedItem);
        }
        public int Add(object value, bool isChecked) { return Add(new CheckedListBoxItem(value, isChecked)); }
        public int Add(object value, CheckState checkState) { return Add(new CheckedListBoxItem(value, checkState)); }
        public int Add(object value, string description) { return Add(new CheckedListBoxItem(value, description)); }
        public int Add(object value, string description, CheckState checkState, bool enabled) { return Add(new CheckedListBoxItem(value, description, checkState, enabled)); }
        public void AddRange(CheckedListBoxItem[] items) { base.AddRange(items); }

        /// <summary>Raised when an item's check state changes.</summary>
        internal event EventHandler ItemCheckStateChanged;
        void OnItemChanged(object sender, EventArgs e) { ItemCheckStateChanged?.Invoke(sender, e); }

        /// <summary>The values of the checked items, in list order.</summary>
        public List<object> GetCheckedValues()
        {
            return InnerList.Cast<CheckedListBoxItem>().Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
        }
    }

    public class RadioGroupItem
    {
        public RadioGroupItem() { }
        public RadioGroupItem(object value, string description) { Value = value; Description = description; }
        public RadioGroupItem(object value, string description, bool enabled) : this(value, description) { Enabled = enabled; }
        public object Value { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; } = true;
        public object Tag { get; set; }
    }

    public class RadioGroupItemCollection : System.Collections.ObjectModel.Collection<RadioGroupItem>
    {
        public event EventHandler CollectionChanged;
        protected override void InsertItem(int index, RadioGroupItem item) { base.InsertItem(index, item); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        protected override void ClearItems() { base.ClearItems(); CollectionChanged?.Invoke(this, EventArgs.Empty); }
        public void AddRange(RadioGroupItem[] items) { foreach (var item in items) Add(item); }
        internal int GetItemIndexByValue(object value)
        {
            for (int i = 0; i < Count; i++) if (Equals(this[i].Value, value)) return i;
            return -1;
        }
    }
}
