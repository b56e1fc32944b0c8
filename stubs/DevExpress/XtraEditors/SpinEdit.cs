// Stand-in for DevExpress (DevExpress.XtraEditors): the spin editor on a WinForms NumericUpDown; its
// value is a decimal between MinValue and MaxValue (both 0: no limits).
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemBaseSpinEdit : RepositoryItemButtonEdit
    {
        public override string EditorTypeName { get { return "BaseSpinEdit"; } }
        protected override EditorButton CreateDefaultButton() { return new EditorButton(ButtonPredefines.Combo); }
        public KeyShortcut CloseUpKey { get; set; } = new KeyShortcut(System.Windows.Forms.Keys.F4);
        public PopupBorderStyles PopupBorderStyle { get; set; }
    }

    public class RepositoryItemSpinEdit : RepositoryItemBaseSpinEdit
    {
        decimal minValue, maxValue, increment = 1;
        bool isFloatValue = true;

        public RepositoryItemSpinEdit() { EditValueChangedFiringMode = EditValueChangedFiringMode.Default; }

        public override string EditorTypeName { get { return "SpinEdit"; } }
        public decimal MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public decimal MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }
        public decimal Increment { get { return increment; } set { increment = value; OnPropertiesChanged(); } }
        public bool IsFloatValue { get { return isFloatValue; } set { isFloatValue = value; OnPropertiesChanged(); } }

        /// <summary>The value kept within MinValue and MaxValue when they set limits.</summary>
        internal decimal CheckValue(decimal value)
        {
            if (minValue == 0 && maxValue == 0) return value;
            return Math.Max(minValue, Math.Min(maxValue, value));
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemSpinEdit;
            if (source == null) return;
            minValue = source.minValue; maxValue = source.maxValue; increment = source.increment; isFloatValue = source.isFloatValue;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class BaseSpinEdit : ButtonEdit
    {
        public override string EditorTypeName { get { return "BaseSpinEdit"; } }
        public new RepositoryItemBaseSpinEdit Properties { get { return (RepositoryItemBaseSpinEdit)base.Properties; } }
        /// <summary>
        /// DevExpress draws the spin editor's up and down arrows as editor buttons. This stub hides
        /// its combo, spin and drop-down buttons, and the arrows of the inner NumericUpDown stand
        /// in for them.
        /// </summary>
        protected override bool ShowsButton(EditorButton button)
        {
            return base.ShowsButton(button) && button.Kind != ButtonPredefines.Combo && button.Kind != ButtonPredefines.SpinUp
                && button.Kind != ButtonPredefines.SpinDown && button.Kind != ButtonPredefines.DropDown;
        }
    }

    /// <summary>The up-down box inside a spin editor; the mouse wheel goes to the editor.</summary>
    internal class EditorUpDown : NumericUpDown
    {
        internal Action<MouseEventArgs> Wheel;
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            var handled = e as HandledMouseEventArgs;
            if (handled != null) handled.Handled = true;
            Wheel?.Invoke(e);
        }
    }

    public class SpinEdit : BaseSpinEdit
    {
        public SpinEdit() { base.EditValue = 0m; }

        public override string EditorTypeName { get { return "SpinEdit"; } }
        public new RepositoryItemSpinEdit Properties { get { return (RepositoryItemSpinEdit)base.Properties; } }

        public event EventHandler ValueChanged;

        NumericUpDown UpDown { get { return (NumericUpDown)InnerControl; } }

        protected override Control CreateInnerControl()
        {
            var upDown = new EditorUpDown { Minimum = decimal.MinValue, Maximum = decimal.MaxValue, TextAlign = HorizontalAlignment.Right };
            upDown.Wheel = OnMouseWheel;
            return upDown;
        }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            ((NumericUpDown)inner).ValueChanged += (s, e) => { if (!IsUpdatingDisplay) OnInnerValueChanged(); };
        }

        /// <summary>The value as a decimal; 0 for no value.</summary>
        public decimal Value
        {
            get { return EditValue == null || EditValue is DBNull ? 0m : Convert.ToDecimal(EditValue, CultureInfo.CurrentCulture); }
            set { EditValue = value; }
        }

        protected override void OnInnerTextChanged() { }

        protected override object GetInnerValue()
        {
            var upDown = UpDown;
            if (upDown.Text.Trim().Length == 0) return null;
            return Properties.CheckValue(upDown.Value);
        }

        protected override void ShowValue(object value)
        {
            var upDown = UpDown;
            if (value == null || value is DBNull) { upDown.Text = string.Empty; return; }
            decimal number;
            try { number = Convert.ToDecimal(value, CultureInfo.CurrentCulture); } catch (FormatException) { return; } catch (InvalidCastException) { return; }
            number = Math.Max(upDown.Minimum, Math.Min(upDown.Maximum, number));
            if (upDown.Value != number) upDown.Value = number;
            upDown.Text = number.ToString((upDown.ThousandsSeparator ? "N" : "F") + upDown.DecimalPlaces, CultureInfo.CurrentCulture);
        }

        protected override void OnPropertiesChanged()
        {
            var upDown = UpDown;
            var p = Properties;
            bool limited = p.MinValue != 0 || p.MaxValue != 0;
            upDown.Minimum = limited ? p.MinValue : decimal.MinValue;
            upDown.Maximum = limited ? Math.Max(p.MinValue, p.MaxValue) : decimal.MaxValue;
            upDown.Increment = p.Increment;
            upDown.DecimalPlaces = p.IsFloatValue ? Decimals(p) : 0;
            upDown.ReadOnly = p.ReadOnly;
            upDown.InterceptArrowKeys = !p.ReadOnly;
            base.OnPropertiesChanged();
        }

        static int Decimals(RepositoryItemSpinEdit p)
        {
            string format = p.Mask.EditMask.Length > 0 ? p.Mask.EditMask : p.DisplayFormat.FormatString;
            int digits;
            if (format.Length > 1 && "nNfFcCpP".IndexOf(format[0]) >= 0 && int.TryParse(format.Substring(1), out digits)) return Math.Min(digits, 10);
            if (format.Length == 1 && "nNfFcC".IndexOf(format[0]) >= 0) return 2;
            int dot = format.IndexOf('.');
            return dot >= 0 ? format.Length - dot - 1 : 2;
        }

        /// <summary>The mouse wheel spins the value while the editor has the focus.</summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            if (!Properties.AllowMouseWheel || Properties.ReadOnly || !ContainsFocus) return;
            if (e.Delta > 0) UpDown.UpButton(); else UpDown.DownButton();
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
