// Stand-in for DevExpress (DevExpress.XtraEditors): combo box editors on a WinForms ComboBox. The value
// is the chosen item (or typed text); the image combo box's value is the chosen item's Value.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemComboBox : RepositoryItemPopupBase
    {
        static readonly object selectedIndexChanged = new object(), selectedValueChanged = new object(), drawItem = new object();
        readonly ComboBoxItemCollection items;
        bool sorted;
        int dropDownRows = 7;

        public RepositoryItemComboBox()
        {
            items = CreateItemCollection();
            items.CollectionChanged += (s, e) => OnPropertiesChanged();
        }

        protected virtual ComboBoxItemCollection CreateItemCollection() { return new ComboBoxItemCollection(this); }

        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public ComboBoxItemCollection Items { get { return items; } }
        public bool Sorted { get { return sorted; } set { sorted = value; OnPropertiesChanged(); } }
        public int DropDownRows { get { return dropDownRows; } set { dropDownRows = value; OnPropertiesChanged(); } }
        public bool AutoComplete { get; set; } = true;
        /// <summary>Whether a double click moves to the next item (kept; the WinForms list does not cycle).</summary>
        public bool CycleOnDblClick { get; set; } = true;
        /// <summary>Raised for the up and down keys or the wheel (the WinForms list moves its selection itself).</summary>
        public event SpinEventHandler Spin;

        public event EventHandler SelectedIndexChanged { add { Events.AddHandler(selectedIndexChanged, value); } remove { Events.RemoveHandler(selectedIndexChanged, value); } }
        public event EventHandler SelectedValueChanged { add { Events.AddHandler(selectedValueChanged, value); } remove { Events.RemoveHandler(selectedValueChanged, value); } }
        public event ListBoxDrawItemEventHandler DrawItem { add { Events.AddHandler(drawItem, value); } remove { Events.RemoveHandler(drawItem, value); } }
        protected internal virtual void RaiseSelectedIndexChanged(EventArgs e) { (Events[selectedIndexChanged] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseSelectedValueChanged(EventArgs e) { (Events[selectedValueChanged] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseDrawItem(ListBoxDrawItemEventArgs e) { (Events[drawItem] as ListBoxDrawItemEventHandler)?.Invoke(EventSender, e); }
        internal bool HasDrawItem { get { return Events[drawItem] != null; } }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemComboBox;
            if (source == null) return;
            items.Assign(source.items);
            sorted = source.sorted; dropDownRows = source.dropDownRows; AutoComplete = source.AutoComplete;
        }
    }

    public class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        protected override ComboBoxItemCollection CreateItemCollection() { return new ImageComboBoxItemCollection(); }
        public new ImageComboBoxItemCollection Items { get { return (ImageComboBoxItemCollection)base.Items; } }
        /// <summary>
        /// No item images are drawn here: the list and the text show only descriptions, and
        /// GlyphAlignment is ignored, unlike DevExpress, which draws each item's image from the
        /// image list beside its description.
        /// </summary>
        public Utils.HorzAlignment GlyphAlignment { get; set; }

        /// <summary>The description of the item holding the value.</summary>
        public override string GetDisplayText(Utils.FormatInfo format, object editValue)
        {
            var item = Items.GetItem(editValue);
            return item != null ? item.Description : base.GetDisplayText(format, editValue);
        }
    }
}

namespace DevExpress.XtraEditors
{
    using DevExpress.Utils;

    public class ListBoxDrawItemEventArgs : EventArgs
    {
        public ListBoxDrawItemEventArgs(Graphics graphics, AppearanceObject appearance, Rectangle bounds, object item, int index, DrawItemState state)
        {
            Graphics = graphics; Appearance = appearance; Bounds = bounds; Item = item; Index = index; State = state;
        }
        public Graphics Graphics { get; private set; }
        public AppearanceObject Appearance { get; private set; }
        public Rectangle Bounds { get; private set; }
        public object Item { get; private set; }
        public int Index { get; private set; }
        public DrawItemState State { get; private set; }
        public bool Handled { get; set; }
    }
    public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

    /// <summary>The combo box inside combo and lookup editors; the mouse wheel goes to the editor.</summary>
    internal class EditorComboBox : ComboBox
    {
        internal Action<MouseEventArgs> Wheel;
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            var handled = e as HandledMouseEventArgs;
            if (handled != null) handled.Handled = true;
            Wheel?.Invoke(e);
        }
    }

    /// <summary>The editors whose popup is a WinForms combo box drop-down.</summary>
    public abstract class ComboBoxBaseEdit : PopupBaseEdit
    {
        protected override Control CreateInnerControl()
        {
            var combo = new EditorComboBox { IntegralHeight = false, FormattingEnabled = false };
            combo.Wheel = OnMouseWheel;
            return combo;
        }

        protected ComboBox Combo { get { return (ComboBox)InnerControl; } }
        protected override bool HasNativeDropDown { get { return true; } }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            var combo = (ComboBox)inner;
            combo.SelectedIndexChanged += (s, e) => { if (!IsUpdatingDisplay) OnComboSelectedIndexChanged(); };
            combo.DropDown += (s, e) =>
            {
                if (!HasNativeDropDown) { BeginInvoke(new Action(() => { combo.DroppedDown = false; ShowPopup(); })); return; }
                if (!IsPopupOpen && !BeginNativePopup()) BeginInvoke(new Action(() => combo.DroppedDown = false));
            };
            combo.DropDownClosed += (s, e) => EndNativePopup();
        }

        protected virtual void OnComboSelectedIndexChanged() { OnInnerValueChanged(); }

        protected override void OnInnerTextChanged()
        {
            if (Combo.DropDownStyle != ComboBoxStyle.DropDownList && Combo.SelectedIndex < 0) OnInnerValueChanged();
        }

        /// <summary>Drops the combo box down; kinds with a popup of their own (no native drop-down) open that instead.</summary>
        public override void ShowPopup() { if (!HasNativeDropDown) { base.ShowPopup(); return; } if (!IsPopupOpen && Combo.IsHandleCreated) Combo.DroppedDown = true; }
        protected override void ClosePopup(PopupCloseMode mode) { if (!HasNativeDropDown) { base.ClosePopup(mode); return; } if (IsPopupOpen) Combo.DroppedDown = false; }

        protected override void OnPropertiesChanged()
        {
            var combo = Combo;
            // DisableTextEditor and HideTextEditor both give a DropDownList here, which still
            // shows the chosen text, unlike DevExpress, where HideTextEditor hides the text box
            // and leaves only the buttons.
            bool noTyping = Properties.TextEditStyle != TextEditStyles.Standard;
            var style = noTyping ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
            if (combo.DropDownStyle != style) combo.DropDownStyle = style;
            combo.Enabled = !Properties.ReadOnly;
            base.OnPropertiesChanged();
        }

        /// <summary>Turns the mouse wheel into moving to the next or previous item.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            var combo = Combo;
            if (!Properties.AllowMouseWheel || Properties.ReadOnly || IsPopupOpen || combo.Items.Count == 0) return;
            int index = combo.SelectedIndex + (e.Delta > 0 ? -1 : 1);
            if (index >= 0 && index < combo.Items.Count) combo.SelectedIndex = index;
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            Combo.SelectAll();
        }
    }

    public class ComboBoxEdit : ComboBoxBaseEdit
    {
        public override string EditorTypeName { get { return "ComboBoxEdit"; } }
        public new RepositoryItemComboBox Properties { get { return (RepositoryItemComboBox)base.Properties; } }

        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }
        public event EventHandler SelectedValueChanged { add { Properties.SelectedValueChanged += value; } remove { Properties.SelectedValueChanged -= value; } }
        public event ListBoxDrawItemEventHandler DrawItem { add { Properties.DrawItem += value; } remove { Properties.DrawItem -= value; } }

        public int SelectedIndex
        {
            get { return IndexOfValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? ValueOfItem(Properties.Items[value]) : null; }
        }

        /// <summary>The index of the item that stands for a value; -1 for none.</summary>
        protected virtual int IndexOfValue(object value) { return value == null ? -1 : Properties.Items.IndexOf(value); }
        /// <summary>The value an item stands for.</summary>
        protected virtual object ValueOfItem(object item) { return item; }

        public object SelectedItem
        {
            get { int index = SelectedIndex; return index >= 0 ? Properties.Items[index] : EditValue; }
            set { EditValue = value; }
        }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            var combo = (ComboBox)inner;
            combo.DrawItem += (s, e) =>
            {
                if (e.Index < 0) return;
                var args = new ListBoxDrawItemEventArgs(e.Graphics, new AppearanceObject { Font = e.Font, ForeColor = e.ForeColor, BackColor = e.BackColor }, e.Bounds, combo.Items[e.Index], e.Index, e.State);
                Properties.RaiseDrawItem(args);
                if (args.Handled) return;
                e.DrawBackground();
                TextRenderer.DrawText(e.Graphics, combo.GetItemText(combo.Items[e.Index]), e.Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter);
            };
        }

        int itemsVersion = -1;
        int CurrentItemsVersion { get { int hash = Properties.Items.Count; foreach (var item in Properties.Items) hash = hash * 31 + (item?.GetHashCode() ?? 0); return hash; } }

        protected override void OnPropertiesChanged()
        {
            var combo = Combo;
            int version = CurrentItemsVersion;
            if (version != itemsVersion || combo.Sorted != Properties.Sorted)
            {
                itemsVersion = version;
                combo.BeginUpdate();
                combo.Sorted = false;
                combo.Items.Clear();
                foreach (var item in Properties.Items) combo.Items.Add(item ?? string.Empty);
                combo.Sorted = Properties.Sorted;
                combo.EndUpdate();
            }
            combo.MaxDropDownItems = Math.Max(1, Properties.DropDownRows);
            combo.AutoCompleteMode = Properties.AutoComplete && combo.DropDownStyle == ComboBoxStyle.DropDown ? AutoCompleteMode.Append : AutoCompleteMode.None;
            combo.AutoCompleteSource = combo.AutoCompleteMode == AutoCompleteMode.None ? AutoCompleteSource.None : AutoCompleteSource.ListItems;
            combo.DrawMode = Properties.HasDrawItem ? DrawMode.OwnerDrawFixed : DrawMode.Normal;
            base.OnPropertiesChanged();
        }

        protected override object GetInnerValue()
        {
            var combo = Combo;
            if (combo.SelectedIndex >= 0) return ValueOfItem(combo.SelectedItem);
            return combo.DropDownStyle == ComboBoxStyle.DropDownList ? null : combo.Text;
        }

        protected override void ShowValue(object value)
        {
            var combo = Combo;
            int itemIndex = IndexOfValue(value);
            int index = itemIndex < 0 ? -1 : combo.Items.IndexOf(Properties.Items[itemIndex] ?? string.Empty);
            if (combo.SelectedIndex != index) combo.SelectedIndex = index;
            if (index < 0 && combo.DropDownStyle != ComboBoxStyle.DropDownList)
            {
                string text = GetDisplayText(value, !ContainsFocus);
                if (combo.Text != text) combo.Text = text;
            }
        }

        int lastIndex = -1;

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index == lastIndex) return;
            lastIndex = index;
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
            Properties.RaiseSelectedValueChanged(EventArgs.Empty);
        }
    }

    public class ImageComboBoxEdit : ComboBoxEdit
    {
        public override string EditorTypeName { get { return "ImageComboBoxEdit"; } }
        public new RepositoryItemImageComboBox Properties { get { return (RepositoryItemImageComboBox)base.Properties; } }

        public new ImageComboBoxItem SelectedItem
        {
            get { return Properties.Items.GetItem(EditValue); }
            set { EditValue = value?.Value; }
        }

        protected override int IndexOfValue(object value)
        {
            var item = Properties.Items.GetItem(value);
            return item == null ? -1 : Properties.Items.IndexOf(item);
        }

        protected override object ValueOfItem(object item)
        {
            var imageItem = item as ImageComboBoxItem;
            return imageItem != null ? imageItem.Value : item;
        }
    }
}
