// Stand-in for DevExpress (DevExpress.XtraEditors.Mask, DevExpress.Data.Mask): input masks. A numeric or
// date mask is a .NET format string: typed text is read as a number or date, and the value is shown in
// that format.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Mask
{
    /// <summary>
    /// MaskProperties turns typed text into a number or date and formats values back, and raises
    /// Changed when the mask type, the edit mask or the display-format flag changes; MaskSettings
    /// forwards named values onto it. Only numeric and date masks act: other mask kinds pass text
    /// through unchanged and admit every character, unlike DevExpress, where RegEx, Regular and
    /// Simple masks restrict input.
    /// </summary>
    public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, TimeSpan, TimeSpanAdvancingCaret, Custom, DateOnly, TimeOnly }
    public enum AutoCompleteType { Default, None, Strong, Optimistic }

    public class MaskProperties
    {
        MaskType maskType;
        string editMask = string.Empty;
        bool useMaskAsDisplayFormat;

        public event EventHandler Changed;
        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public MaskType MaskType { get { return maskType; } set { maskType = value; OnChanged(); } }
        public string EditMask { get { return editMask; } set { editMask = value ?? string.Empty; OnChanged(); } }
        public bool UseMaskAsDisplayFormat { get { return useMaskAsDisplayFormat; } set { useMaskAsDisplayFormat = value; OnChanged(); } }
        /// <summary>
        /// Stored and copied only; no placeholders are drawn, while DevExpress shows them for
        /// Simple, Regular and RegEx masks.
        /// </summary>
        public bool ShowPlaceHolders { get; set; } = true;
        public AutoCompleteType AutoComplete { get; set; }
        public CultureInfo Culture { get; set; }

        CultureInfo ActiveCulture { get { return Culture ?? CultureInfo.CurrentCulture; } }
        internal bool IsNumeric { get { return maskType == MaskType.Numeric; } }
        internal bool IsDateTime { get { return maskType == MaskType.DateTime || maskType == MaskType.DateTimeAdvancingCaret || maskType == MaskType.DateOnly; } }

        public void Assign(MaskProperties source)
        {
            maskType = source.maskType; editMask = source.editMask; useMaskAsDisplayFormat = source.useMaskAsDisplayFormat;
            ShowPlaceHolders = source.ShowPlaceHolders; AutoComplete = source.AutoComplete; Culture = source.Culture;
            OnChanged();
        }

        /// <summary>The value typed text stands for: a number or date for those masks (null when empty), else the text.</summary>
        internal object Parse(string text, object oldValue)
        {
            if (!IsNumeric && !IsDateTime) return text;
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (IsNumeric)
            {
                var culture = ActiveCulture;
                string clean = text.Replace(culture.NumberFormat.CurrencySymbol, "").Replace(culture.NumberFormat.PercentSymbol, "").Trim();
                decimal number;
                if (!decimal.TryParse(clean, NumberStyles.Any, culture, out number)) return oldValue;
                if (editMask.StartsWith("p", StringComparison.OrdinalIgnoreCase)) number /= 100;
                if (oldValue != null && !(oldValue is decimal) && !(oldValue is string) && Utils.FormatInfo.IsNumber(oldValue))
                {
                    try { return Convert.ChangeType(number, oldValue.GetType(), culture); } catch (OverflowException) { return oldValue; }
                }
                return number;
            }
            DateTime date;
            if (editMask.Length > 1 && DateTime.TryParseExact(text, editMask, ActiveCulture, DateTimeStyles.AllowWhiteSpaces, out date)) return date;
            if (DateTime.TryParse(text, ActiveCulture, DateTimeStyles.AllowWhiteSpaces, out date)) return date;
            return oldValue;
        }

        /// <summary>The value in this mask's format, or null when the mask gives no format.</summary>
        internal string Format(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if ((IsNumeric && Utils.FormatInfo.IsNumber(value)) || (IsDateTime && value is DateTime))
            {
                try { return ((IFormattable)value).ToString(editMask.Length == 0 ? null : editMask, ActiveCulture); }
                catch (FormatException) { return value.ToString(); }
            }
            return null;
        }

        /// <summary>Whether a typed character may enter a numeric mask.</summary>
        internal bool AcceptsChar(char c)
        {
            if (!IsNumeric || char.IsControl(c) || char.IsDigit(c)) return true;
            var nf = ActiveCulture.NumberFormat;
            string s = c.ToString();
            return s == nf.NumberDecimalSeparator || s == nf.NumberGroupSeparator || s == nf.NegativeSign || s == nf.CurrencySymbol
                || s == nf.PercentSymbol || s == nf.CurrencyDecimalSeparator || c == '(' || c == ')' || c == ' ';
        }
    }

    /// <summary>The newer form of mask settings: named values, of which "mask" is the edit mask.</summary>
    public class MaskSettings
    {
        readonly MaskProperties mask;
        readonly Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);

        public MaskSettings(MaskProperties mask) { this.mask = mask; }

        public object Get(string name) { object value; return values.TryGetValue(name, out value) ? value : null; }

        /// <summary>Sets a named value; "mask" sets the edit mask and "MaskManagerType" the kind of mask.</summary>
        public void Set(string name, object value)
        {
            values[name] = value;
            if (string.Equals(name, "mask", StringComparison.OrdinalIgnoreCase)) mask.EditMask = Convert.ToString(value);
            else if (string.Equals(name, "MaskManagerType", StringComparison.OrdinalIgnoreCase))
            {
                var type = value as Type;
                if (type == typeof(Data.Mask.NumericMaskManager)) mask.MaskType = MaskType.Numeric;
                else if (type == typeof(Data.Mask.DateTimeMaskManager)) mask.MaskType = MaskType.DateTime;
                else if (type == typeof(Data.Mask.RegExpMaskManager)) mask.MaskType = MaskType.RegEx;
            }
        }

        public bool UseMaskAsDisplayFormat { get { return mask.UseMaskAsDisplayFormat; } set { mask.UseMaskAsDisplayFormat = value; } }
    }

}

namespace DevExpress.XtraEditors
{
    /// <summary>The text box inside a text editor.</summary>
    public class TextBoxMaskBox : System.Windows.Forms.TextBox { }
}

namespace DevExpress.Data.Mask
{
    /// <summary>
    /// Empty types: MaskSettings.Set only compares a MaskManagerType value against them.
    /// </summary>
    public class MaskManager { }
    public class NumericMaskManager : MaskManager { }
    public class DateTimeMaskManager : MaskManager { }
    public class RegExpMaskManager : MaskManager { }
}
