// Stand-in for DevExpress (DevExpress.XtraEditors): lookup editors on a WinForms ComboBox. The rows of
// Properties.DataSource are listed by their DisplayMember; the value is the chosen row's ValueMember.
// Grid, search and tree lookups list the same way; their popup views belong to the grid and tree families.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public enum GridLookUpViewType { Default, GridView, BandedView, AdvBandedView, CardView, LayoutView, WinExplorerView, TileView }

    public class RepositoryItemLookUpEditBase : RepositoryItemPopupBase
    {
        static readonly object processNewValue = new object();
        object dataSource;
        string displayMember = string.Empty, valueMember = string.Empty;

        public RepositoryItemLookUpEditBase() { NullText = "[EditValue is null]"; }

        public override string EditorTypeName { get { return "LookUpEditBase"; } }

        /// <summary>The rows to choose from: a list, a binding source, a data table or any enumeration.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                if (dataSource is IBindingList) ((IBindingList)dataSource).ListChanged -= OnDataSourceListChanged;
                dataSource = value;
                if (dataSource is IBindingList) ((IBindingList)dataSource).ListChanged += OnDataSourceListChanged;
                DataVersion++;
                OnPropertiesChanged();
            }
        }

        void OnDataSourceListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemMoved) return;
            DataVersion++;
            OnPropertiesChanged();
        }

        /// <summary>Counts changes of the data source, so editors know to list its rows again.</summary>
        internal int DataVersion { get; private set; }

        public string DisplayMember { get { return displayMember; } set { displayMember = value ?? string.Empty; DataVersion++; OnPropertiesChanged(); } }
        public string ValueMember { get { return valueMember; } set { valueMember = value ?? string.Empty; DataVersion++; OnPropertiesChanged(); } }
        public int PopupWidth { get; set; }
        public int DropDownRows { get; set; } = 7;
        public bool ShowFooter { get; set; } = true;
        public bool ShowHeader { get; set; } = true;
        public SearchMode SearchMode { get; set; }

        public event ProcessNewValueEventHandler ProcessNewValue { add { Events.AddHandler(processNewValue, value); } remove { Events.RemoveHandler(processNewValue, value); } }
        protected internal virtual void RaiseProcessNewValue(ProcessNewValueEventArgs e) { (Events[processNewValue] as ProcessNewValueEventHandler)?.Invoke(EventSender, e); }

        /// <summary>The rows of the data source, in order.</summary>
        internal IList GetRows()
        {
            if (dataSource == null || dataSource is Type) return new object[0];
            var list = ListBindingHelper.GetList(dataSource);
            if (list is IList) return (IList)list;
            if (list is IEnumerable && !(list is string)) return ((IEnumerable)list).Cast<object>().ToList();
            return list == null ? new object[0] : new[] { list };
        }

        /// <summary>A field of a row; the row itself for an empty field name.</summary>
        public static object GetFieldValue(object row, string member)
        {
            if (row == null || string.IsNullOrEmpty(member)) return row;
            var view = row as DataRowView;
            if (view != null) return view.Row.Table.Columns.Contains(member) ? view[member] : null;
            var property = TypeDescriptor.GetProperties(row).Find(member, true);
            return property?.GetValue(row);
        }

        internal object GetRowValue(object row) { return GetFieldValue(row, valueMember); }
        internal string GetRowDisplayText(object row)
        {
            var value = GetFieldValue(row, displayMember);
            return DisplayFormat.IsEmpty ? Convert.ToString(value) : DisplayFormat.GetDisplayText(value);
        }

        /// <summary>The row whose value is the given key; null when none has it.</summary>
        public object GetDataSourceRowByKeyValue(object keyValue)
        {
            if (keyValue == null) return null;
            foreach (var row in GetRows()) if (ValuesEqual(GetRowValue(row), keyValue)) return row;
            return null;
        }

        internal int GetIndexByKeyValue(object keyValue)
        {
            if (keyValue == null) return -1;
            var rows = GetRows();
            for (int i = 0; i < rows.Count; i++) if (ValuesEqual(GetRowValue(rows[i]), keyValue)) return i;
            return -1;
        }

        internal static bool ValuesEqual(object a, object b)
        {
            if (Equals(a, b)) return true;
            if (a == null || b == null || a is DBNull || b is DBNull) return false;
            if (Utils.FormatInfo.IsNumber(a) && Utils.FormatInfo.IsNumber(b)) return Convert.ToDecimal(a) == Convert.ToDecimal(b);
            if ((a.GetType().IsEnum && Utils.FormatInfo.IsNumber(b)) || (b.GetType().IsEnum && Utils.FormatInfo.IsNumber(a)))
                return Convert.ToInt64(a) == Convert.ToInt64(b);
            return false;
        }

        /// <summary>The key of the first row shown with this text (case-insensitive); null when none is.</summary>
        internal object GetKeyValueByDisplayText(string text)
        {
            foreach (var row in GetRows())
                if (string.Equals(GetRowDisplayText(row), text, StringComparison.CurrentCultureIgnoreCase))
                    return GetRowValue(row);
            return null;
        }

        /// <summary>The display member of the row holding the value, or NullText for no value.</summary>
        public override string GetDisplayText(Utils.FormatInfo format, object editValue)
        {
            string text;
            if (IsNullValue(editValue)) text = string.Empty;
            else
            {
                var row = GetDataSourceRowByKeyValue(editValue);
                text = row != null ? GetRowDisplayText(row) : Convert.ToString(editValue);
            }
            var e = new CustomDisplayTextEventArgs(editValue, text);
            RaiseCustomDisplayText(e);
            return e.DisplayText ?? string.Empty;
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemLookUpEditBase;
            if (source == null) return;
            DataSource = source.dataSource;
            displayMember = source.displayMember; valueMember = source.valueMember;
            PopupWidth = source.PopupWidth; DropDownRows = source.DropDownRows; ShowFooter = source.ShowFooter; ShowHeader = source.ShowHeader;
        }
    }

    public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase
    {
        readonly LookUpColumnInfoCollection columns = new LookUpColumnInfoCollection();

        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public LookUpColumnInfoCollection Columns { get { return columns; } }
        public bool ShowLines { get; set; } = true;
        /// <summary>The field that identifies rows; the value field when not set.</summary>
        public string KeyMember { get; set; }

        /// <summary>Makes a column a public property of the rows.</summary>
        public void PopulateColumns()
        {
            columns.Clear();
            var rows = GetRows();
            var properties = ListBindingHelper.GetListItemProperties(rows.Count > 0 ? rows : DataSource);
            foreach (PropertyDescriptor property in properties)
                if (property.IsBrowsable) columns.Add(new LookUpColumnInfo(property.Name, property.DisplayName));
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemLookUpEdit;
            if (source == null) return;
            columns.Clear();
            foreach (var column in source.columns) columns.Add(column);
            ShowLines = source.ShowLines; KeyMember = source.KeyMember;
        }
    }

    public partial class RepositoryItemGridLookUpEditBase : RepositoryItemLookUpEditBase
    {
        readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
        public override string EditorTypeName { get { return "GridLookUpEditBase"; } }
        /// <summary>The repository items of the popup view's columns.</summary>
        public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
        public GridLookUpViewType ViewType { get; set; }
        public bool AutoComplete { get; set; }
    }

    public partial class RepositoryItemGridLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        public override string EditorTypeName { get { return "GridLookUpEdit"; } }
    }

    public partial class RepositoryItemSearchLookUpEdit : RepositoryItemGridLookUpEditBase
    {
        public override string EditorTypeName { get { return "SearchLookUpEdit"; } }
    }

    public partial class RepositoryItemTreeListLookUpEdit : RepositoryItemLookUpEditBase
    {
        public override string EditorTypeName { get { return "TreeListLookUpEdit"; } }
    }
}

namespace DevExpress.XtraEditors
{
    public class LookUpEditBase : ComboBoxBaseEdit
    {
        readonly List<object> rowValues = new List<object>();
        int dataVersion = -1;
        bool typedText;

        public override string EditorTypeName { get { return "LookUpEditBase"; } }
        public new RepositoryItemLookUpEditBase Properties { get { return (RepositoryItemLookUpEditBase)base.Properties; } }

        public event ProcessNewValueEventHandler ProcessNewValue { add { Properties.ProcessNewValue += value; } remove { Properties.ProcessNewValue -= value; } }

        /// <summary>The index of the row holding the value; setting it chooses that row.</summary>
        public int ItemIndex
        {
            get { return Properties.GetIndexByKeyValue(EditValue); }
            set
            {
                var rows = Properties.GetRows();
                EditValue = value >= 0 && value < rows.Count ? Properties.GetRowValue(rows[value]) : null;
            }
        }

        /// <summary>The data-source row of the value; null when no row holds it.</summary>
        public object GetSelectedDataRow() { return Properties.GetDataSourceRowByKeyValue(EditValue); }

        protected override void OnPropertiesChanged()
        {
            if (dataVersion != Properties.DataVersion) FillRows();
            Combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            if (Properties.PopupWidth > 0) Combo.DropDownWidth = Properties.PopupWidth;
            base.OnPropertiesChanged();
        }

        /// <summary>Lists the data source's rows in the combo box.</summary>
        void FillRows()
        {
            dataVersion = Properties.DataVersion;
            var combo = Combo;
            combo.BeginUpdate();
            try
            {
                combo.Items.Clear();
                rowValues.Clear();
                foreach (var row in Properties.GetRows())
                {
                    rowValues.Add(Properties.GetRowValue(row));
                    combo.Items.Add(Properties.GetRowDisplayText(row) ?? string.Empty);
                }
            }
            finally { combo.EndUpdate(); }
        }

        int IndexOfValue(object value)
        {
            if (value == null) return -1;
            for (int i = 0; i < rowValues.Count; i++) if (RepositoryItemLookUpEditBase.ValuesEqual(rowValues[i], value)) return i;
            return -1;
        }

        protected override void ShowValue(object value)
        {
            var combo = Combo;
            if (dataVersion != Properties.DataVersion) FillRows();
            int index = IndexOfValue(value);
            if (combo.SelectedIndex != index) combo.SelectedIndex = index;
            if (index < 0 && combo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                string text = GetDisplayText(value, true);
                if (combo.Text != text) combo.Text = text;
            }
            typedText = false;
        }

        protected override void OnComboSelectedIndexChanged()
        {
            var combo = Combo;
            if (combo.SelectedIndex < 0)
            {
                if (combo.DropDownStyle != ComboBoxStyle.DropDownList) OnTypedText(combo.Text);
                return;
            }
            typedText = false;
            base.OnComboSelectedIndexChanged();
        }

        protected override object GetInnerValue()
        {
            int index = Combo.SelectedIndex;
            return index >= 0 && index < rowValues.Count ? rowValues[index] : EditValue;
        }

        /// <summary>Typed text chooses the row shown with that text; other text waits for validation.</summary>
        protected override void OnInnerTextChanged()
        {
            var combo = Combo;
            if (combo.DropDownStyle == ComboBoxStyle.DropDownList) return;
            if (combo.SelectedIndex >= 0 && combo.Text == Convert.ToString(combo.Items[combo.SelectedIndex])) return;
            OnTypedText(combo.Text);
        }

        void OnTypedText(string text)
        {
            typedText = true;
            if (text.Length == 0) { ChangeEditValue(null, true); return; }
            var key = Properties.GetKeyValueByDisplayText(text);
            if (key != null) ChangeEditValue(key, true);
        }

        /// <summary>Text that names no row goes to ProcessNewValue; unless a handler takes it, the value is shown again.</summary>
        protected override void PostPendingText()
        {
            if (typedText)
            {
                typedText = false;
                var text = Combo.Text;
                if (text.Length > 0 && Properties.GetKeyValueByDisplayText(text) == null && text != GetDisplayText(EditValue, true))
                {
                    var e = new ProcessNewValueEventArgs(text);
                    Properties.RaiseProcessNewValue(e);
                    if (e.Handled)
                    {
                        // A handler that took the text added its row: the text now names it.
                        if (dataVersion != Properties.DataVersion) FillRows();
                        var key = Properties.GetKeyValueByDisplayText(text);
                        if (key != null) ChangeEditValue(key, true);
                    }
                }
                UpdateDisplay();
            }
            base.PostPendingText();
        }
    }

    public class LookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName { get { return "LookUpEdit"; } }
        public new RepositoryItemLookUpEdit Properties { get { return (RepositoryItemLookUpEdit)base.Properties; } }
    }

    public partial class GridLookUpEditBase : LookUpEditBase
    {
        public override string EditorTypeName { get { return "GridLookUpEditBase"; } }
        public new RepositoryItemGridLookUpEditBase Properties { get { return (RepositoryItemGridLookUpEditBase)base.Properties; } }
    }

    public partial class GridLookUpEdit : GridLookUpEditBase
    {
        public override string EditorTypeName { get { return "GridLookUpEdit"; } }
        public new RepositoryItemGridLookUpEdit Properties { get { return (RepositoryItemGridLookUpEdit)base.Properties; } }
    }

    public partial class SearchLookUpEdit : GridLookUpEditBase
    {
        public override string EditorTypeName { get { return "SearchLookUpEdit"; } }
        public new RepositoryItemSearchLookUpEdit Properties { get { return (RepositoryItemSearchLookUpEdit)base.Properties; } }
    }

    public partial class TreeListLookUpEdit : LookUpEditBase
    {
        public override string EditorTypeName { get { return "TreeListLookUpEdit"; } }
        public new RepositoryItemTreeListLookUpEdit Properties { get { return (RepositoryItemTreeListLookUpEdit)base.Properties; } }
    }
}
