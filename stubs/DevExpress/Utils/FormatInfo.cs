// Stand-in for DevExpress (DevExpress.Utils): display and edit formats, key shortcuts, mouse arguments.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>How a value is turned into text: a .NET format string applied to numbers or dates.</summary>
    public class FormatInfo
    {
        FormatType formatType;
        string formatString = string.Empty;
        IFormatProvider format;

        public event EventHandler Changed;

        public FormatInfo() { }

        void OnChanged() { Changed?.Invoke(this, EventArgs.Empty); }

        public FormatType FormatType { get { return formatType; } set { formatType = value; OnChanged(); } }
        public string FormatString { get { return formatString; } set { formatString = value ?? string.Empty; OnChanged(); } }
        public IFormatProvider Format { get { return format; } set { format = value; OnChanged(); } }
        public bool IsEmpty { get { return formatType == FormatType.None && formatString.Length == 0 && format == null; } }

        public void Assign(FormatInfo source)
        {
            formatType = source.formatType; formatString = source.formatString; format = source.format;
            OnChanged();
        }

        public void Reset() { formatType = FormatType.None; formatString = string.Empty; format = null; OnChanged(); }

        /// <summary>The value as text under this format; values the format does not apply to give ToString().</summary>
        public virtual string GetDisplayText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (formatType == FormatType.Custom && format is ICustomFormatter)
                return ((ICustomFormatter)format).Format(formatString, value, format);
            if (formatType == FormatType.None || formatString.Length == 0) return Convert.ToString(value, CultureInfo.CurrentCulture);
            bool applies = formatType == FormatType.Custom
                || (formatType == FormatType.DateTime && (value is DateTime || value is DateTimeOffset || value is TimeSpan))
                || (formatType == FormatType.Numeric && IsNumber(value));
            if (!applies) return Convert.ToString(value, CultureInfo.CurrentCulture);
            try
            {
                if (formatString.Contains("{0")) return string.Format(format ?? CultureInfo.CurrentCulture, formatString, value);
                var formattable = value as IFormattable;
                return formattable != null ? formattable.ToString(formatString, format ?? CultureInfo.CurrentCulture) : value.ToString();
            }
            catch (FormatException)
            {
                return Convert.ToString(value, CultureInfo.CurrentCulture);
            }
        }

        internal static bool IsNumber(object value)
        {
            return value is decimal || value is double || value is float || value is int || value is long
                || value is short || value is byte || value is uint || value is ulong || value is ushort || value is sbyte;
        }
    }

    /// <summary>A key combination that triggers a button or closes a popup.</summary>
    public class KeyShortcut
    {
        public static readonly KeyShortcut Empty = new KeyShortcut(Keys.None);

        public KeyShortcut() : this(Keys.None) { }
        public KeyShortcut(Keys key) { Key = key; }
        public KeyShortcut(Shortcut shortcut) { Key = (Keys)shortcut; }

        public Keys Key { get; private set; }
        public bool IsExist { get { return Key != Keys.None; } }
        public override string ToString() { return IsExist ? new KeysConverter().ConvertToString(Key) : string.Empty; }
        public override bool Equals(object obj) { var other = obj as KeyShortcut; return other != null && other.Key == Key; }
        public override int GetHashCode() { return Key.GetHashCode(); }
    }

    public class DXMouseEventArgs : MouseEventArgs
    {
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta) : base(buttons, clicks, x, y, delta) { }
        public DXMouseEventArgs(MouseButtons buttons, int clicks, int x, int y, int delta, bool handled) : this(buttons, clicks, x, y, delta) { Handled = handled; }

        public bool Handled { get; set; }

        /// <summary>The mouse arguments of an event: its own when it has them, else the current mouse state.</summary>
        public static DXMouseEventArgs GetMouseArgs(EventArgs e)
        {
            var dx = e as DXMouseEventArgs;
            if (dx != null) return dx;
            var mouse = e as MouseEventArgs;
            if (mouse != null) return new DXMouseEventArgs(mouse.Button, mouse.Clicks, mouse.X, mouse.Y, mouse.Delta);
            var position = Control.MousePosition;
            return new DXMouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0);
        }

        public static DXMouseEventArgs GetMouseArgs(Control control, EventArgs e)
        {
            if (e is MouseEventArgs || control == null) return GetMouseArgs(e);
            var position = control.PointToClient(Control.MousePosition);
            return new DXMouseEventArgs(Control.MouseButtons, 0, position.X, position.Y, 0);
        }
    }

    public struct PointFloat
    {
        public PointFloat(float x, float y) { X = x; Y = y; }
        public float X { get; set; }
        public float Y { get; set; }
    }
}
