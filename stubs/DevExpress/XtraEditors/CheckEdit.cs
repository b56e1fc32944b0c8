// Stand-in for DevExpress (DevExpress.XtraEditors): the check editor (a WinForms check box whose check
// state is the value) and the radio group (radio buttons, the value being the chosen item's value).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class CheckBoxOptions
    {
        public CheckBoxStyle Style { get; set; }
        public Size SvgImageSize { get; set; }
    }

    public class RepositoryItemCheckEdit : RepositoryItem
    {
        static readonly object checkedChanged = new object(), checkStateChanged = new object();
        readonly CheckBoxOptions checkBoxOptions = new CheckBoxOptions();
        string caption = "Check";
        object valueChecked = true, valueUnchecked = false, valueGrayed;
        bool allowGrayed;
        int radioGroupIndex = -1;

        public override string EditorTypeName { get { return "CheckEdit"; } }

        public string Caption { get { return caption; } set { caption = value ?? string.Empty; OnPropertiesChanged(); } }
        public CheckStyles CheckStyle { get; set; }
        public CheckBoxOptions CheckBoxOptions { get { return checkBoxOptions; } }
        public HorzAlignment GlyphAlignment { get; set; }
        public object ValueChecked { get { return valueChecked; } set { valueChecked = value; OnPropertiesChanged(); } }
        public object ValueUnchecked { get { return valueUnchecked; } set { valueUnchecked = value; OnPropertiesChanged(); } }
        public object ValueGrayed { get { return valueGrayed; } set { valueGrayed = value; OnPropertiesChanged(); } }
        public bool AllowGrayed { get { return allowGrayed; } set { allowGrayed = value; OnPropertiesChanged(); } }
        /// <summary>Check editors of one parent with the same index (0 and up) act as radio buttons.</summary>
        public int RadioGroupIndex { get { return radioGroupIndex; } set { radioGroupIndex = value; } }
        public string DisplayValueChecked { get; set; }
        public string DisplayValueUnchecked { get; set; }
        public string DisplayValueGrayed { get; set; }
        public bool HotTrackWhenReadOnly { get; set; } = true;
        /// <summary>Whether the editor's width follows its caption.</summary>
        public bool AutoWidth { get; set; }

        public event EventHandler CheckedChanged { add { Events.AddHandler(checkedChanged, value); } remove { Events.RemoveHandler(checkedChanged, value); } }
        public event EventHandler CheckStateChanged { add { Events.AddHandler(checkStateChanged, value); } remove { Events.RemoveHandler(checkStateChanged, value); } }
        protected internal virtual void RaiseCheckedChanged(EventArgs e) { (Events[checkedChanged] as EventHandler)?.Invoke(EventSender, e); }
        protected internal virtual void RaiseCheckStateChanged(EventArgs e) { (Events[checkStateChanged] as EventHandler)?.Invoke(EventSender, e); }

        /// <summary>The check state a value stands for.</summary>
        internal CheckState GetStateByValue(object value)
        {
            if (Equals(value, valueChecked)) return CheckState.Checked;
            if (Equals(value, valueUnchecked)) return CheckState.Unchecked;
            if (allowGrayed && Equals(value, valueGrayed)) return CheckState.Indeterminate;
            if (value is bool) return (bool)value ? CheckState.Checked : CheckState.Unchecked;
            return allowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
        }

        internal object GetValueByState(CheckState state)
        {
            return state == CheckState.Checked ? valueChecked : state == CheckState.Unchecked ? valueUnchecked : valueGrayed;
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            var state = GetStateByValue(editValue);
            string text = state == CheckState.Checked ? DisplayValueChecked : state == CheckState.Unchecked ? DisplayValueUnchecked : DisplayValueGrayed;
            return text ?? base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemCheckEdit;
            if (source == null) return;
            AutoWidth = source.AutoWidth;
            caption = source.caption; CheckStyle = source.CheckStyle; GlyphAlignment = source.GlyphAlignment;
            valueChecked = source.valueChecked; valueUnchecked = source.valueUnchecked; valueGrayed = source.valueGrayed;
            allowGrayed = source.allowGrayed; radioGroupIndex = source.radioGroupIndex;
            // Assign copies neither CheckBoxOptions nor HotTrackWhenReadOnly, unlike DevExpress,
            // where assigning one repository item to another copies all of its settings.
            DisplayValueChecked = source.DisplayValueChecked; DisplayValueUnchecked = source.DisplayValueUnchecked; DisplayValueGrayed = source.DisplayValueGrayed;
        }
    }

    public class RepositoryItemRadioGroup : RepositoryItem
    {
        static readonly object selectedIndexChanged = new object();
        readonly RadioGroupItemCollection items = new RadioGroupItemCollection();

        public RepositoryItemRadioGroup() { items.CollectionChanged += (s, e) => OnPropertiesChanged(); }

        public override string EditorTypeName { get { return "RadioGroup"; } }
        public RadioGroupItemCollection Items { get { return items; } }
        /// <summary>
        /// Setting Columns does not raise OnPropertiesChanged, so the buttons are laid out in the
        /// new number of columns only when something else raises it, such as a change to Items,
        /// unlike DevExpress, which arranges them at once.
        /// </summary>
        public int Columns { get; set; }
        /// <summary>
        /// GlyphAlignment is never read by RadioGroup, so the circles always sit left of the text,
        /// unlike DevExpress, which places them by this value.
        /// </summary>
        public HorzAlignment GlyphAlignment { get; set; }

        public event EventHandler SelectedIndexChanged { add { Events.AddHandler(selectedIndexChanged, value); } remove { Events.RemoveHandler(selectedIndexChanged, value); } }
        protected internal virtual void RaiseSelectedIndexChanged(EventArgs e) { (Events[selectedIndexChanged] as EventHandler)?.Invoke(EventSender, e); }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            int index = items.GetItemIndexByValue(editValue);
            return index >= 0 ? items[index].Description : base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemRadioGroup;
            if (source == null) return;
            items.Clear();
            foreach (var i in source.items) items.Add(i);
            Columns = source.Columns;
        }
    }

}

namespace DevExpress.XtraEditors
{
    public class CheckEdit : BaseEdit
    {
        public CheckEdit()
        {
            var box = (CheckBox)InnerControl;
            box.Text = Properties.Caption;
            base.EditValue = false;
        }

        public override string EditorTypeName { get { return "CheckEdit"; } }
        public new RepositoryItemCheckEdit Properties { get { return (RepositoryItemCheckEdit)base.Properties; } }

        public event EventHandler CheckedChanged { add { Properties.CheckedChanged += value; } remove { Properties.CheckedChanged -= value; } }
        public event EventHandler CheckStateChanged { add { Properties.CheckStateChanged += value; } remove { Properties.CheckStateChanged -= value; } }

        CheckBox Box { get { return (CheckBox)InnerControl; } }

        protected override Control CreateInnerControl() { return new CheckBox { AutoCheck = true, UseMnemonic = false }; }
        protected override Size DefaultSize { get { return new Size(75, 19); } }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            ((CheckBox)inner).CheckStateChanged += (s, e) => OnInnerValueChanged();
            ((CheckBox)inner).CheckedChanged += (s, e) => OnInnerValueChanged();
        }

        protected override object GetInnerValue() { return Properties.GetValueByState(Box.CheckState); }

        protected override void ShowValue(object value)
        {
            Box.CheckState = Properties.GetStateByValue(value);
        }

        CheckState lastState = CheckState.Unchecked;

        /// <summary>Raises CheckStateChanged and CheckedChanged, and unchecks the others of its radio group.</summary>
        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            var state = Properties.GetStateByValue(EditValue);
            if (state == lastState) return;
            bool wasChecked = lastState == CheckState.Checked;
            lastState = state;
            if (state == CheckState.Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
                foreach (var other in Parent.Controls.OfType<CheckEdit>())
                    if (other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
            Properties.RaiseCheckStateChanged(EventArgs.Empty);
            if (wasChecked != (state == CheckState.Checked)) Properties.RaiseCheckedChanged(EventArgs.Empty);
        }

        [Bindable(true)]
        public bool Checked
        {
            get { return Properties.GetStateByValue(EditValue) == CheckState.Checked; }
            set { EditValue = Properties.GetValueByState(value ? CheckState.Checked : CheckState.Unchecked); }
        }

        public CheckState CheckState
        {
            get { return Properties.GetStateByValue(EditValue); }
            set { EditValue = Properties.GetValueByState(value); }
        }

        /// <summary>Checks an unchecked editor and unchecks a checked one.</summary>
        public void Toggle()
        {
            if (!Properties.ReadOnly) ChangeEditValue(Properties.GetValueByState(Checked ? CheckState.Unchecked : CheckState.Checked), true);
        }

        public override string Text { get { return Properties.Caption; } set { Properties.Caption = value; } }

        protected override void OnPropertiesChanged()
        {
            Box.Text = Properties.Caption;
            Box.AutoCheck = !Properties.ReadOnly;
            Box.ThreeState = Properties.AllowGrayed;
            Box.CheckAlign = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            Box.TextAlign = Properties.GlyphAlignment == HorzAlignment.Far ? ContentAlignment.MiddleRight : ContentAlignment.MiddleLeft;
            if (Properties.Appearance.Options.UseTextOptions && Properties.Appearance.TextOptions.HAlignment == HorzAlignment.Center)
                Box.CheckAlign = ContentAlignment.MiddleCenter;
            if (Properties.AutoWidth) Width = Box.GetPreferredSize(Size.Empty).Width;
            base.OnPropertiesChanged();
        }
    }

    public class RadioGroup : BaseEdit
    {
        int lastIndex = -1;

        public override string EditorTypeName { get { return "RadioGroup"; } }
        public new RepositoryItemRadioGroup Properties { get { return (RepositoryItemRadioGroup)base.Properties; } }

        public event EventHandler SelectedIndexChanged { add { Properties.SelectedIndexChanged += value; } remove { Properties.SelectedIndexChanged -= value; } }

        protected override Control CreateInnerControl() { return new TableLayoutPanel { AutoScroll = true }; }
        protected override Size DefaultSize { get { return new Size(100, 96); } }

        TableLayoutPanel Panel { get { return (TableLayoutPanel)InnerControl; } }

        /// <summary>The index of the chosen item; -1 for none. Setting it chooses the item's value.</summary>
        public int SelectedIndex
        {
            get { return Properties.Items.GetItemIndexByValue(EditValue); }
            set { EditValue = value >= 0 && value < Properties.Items.Count ? Properties.Items[value].Value : null; }
        }

        protected override void OnPropertiesChanged()
        {
            BuildButtons();
            base.OnPropertiesChanged();
        }

        void BuildButtons()
        {
            var panel = Panel;
            panel.SuspendLayout();
            panel.Controls.Clear();
            int count = Properties.Items.Count;
            int columns = Properties.Columns > 0 ? Properties.Columns : 1;
            panel.ColumnCount = columns;
            panel.RowCount = Math.Max(1, (count + columns - 1) / columns);
            panel.ColumnStyles.Clear();
            for (int i = 0; i < columns; i++) panel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f / columns));
            for (int i = 0; i < count; i++)
            {
                var item = Properties.Items[i];
                var button = new RadioButton { Text = item.Description, Enabled = item.Enabled && !Properties.ReadOnly, AutoSize = true, Tag = i, AutoCheck = false };
                button.Click += (s, e) => { if (!Properties.ReadOnly) ChangeEditValue(Properties.Items[(int)((Control)s).Tag].Value, true); };
                panel.Controls.Add(button, i % columns, i / columns);
            }
            panel.ResumeLayout();
        }

        protected override void ShowValue(object value)
        {
            int index = Properties.Items.GetItemIndexByValue(value);
            foreach (RadioButton button in Panel.Controls) button.Checked = (int)button.Tag == index;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            int index = SelectedIndex;
            if (index == lastIndex) return;
            lastIndex = index;
            ShowValue(EditValue);
            Properties.RaiseSelectedIndexChanged(EventArgs.Empty);
        }
    }
}
