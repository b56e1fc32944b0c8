// Stand-in for DevExpress (DevExpress.XtraEditors): the date and time editors on a WinForms
// DateTimePicker (blank for no value), and the calendar on a MonthCalendar.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Calendar;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Repository
{
    public enum CalendarView { Default, Classic, Vista, ClassicNew, TouchUI }
    public enum CalendarSelectionMode { Single, Multiple }

    public class RepositoryItemTimeEdit : RepositoryItemBaseSpinEdit
    {
        public RepositoryItemTimeEdit()
        {
            Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            Mask.EditMask = "T";
        }
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public string TimeFormat { get; set; }
        public DefaultBoolean ShowDropDown { get; set; }
    }

    public class RepositoryItemDateEdit : RepositoryItemPopupBase
    {
        readonly RepositoryItemTimeEdit calendarTimeProperties = new RepositoryItemTimeEdit();
        readonly RepositoryItemTimeEdit vistaTimeProperties = new RepositoryItemTimeEdit();
        DateTime minValue = DateTime.MinValue, maxValue = DateTime.MinValue;

        public RepositoryItemDateEdit()
        {
            DisplayFormat.FormatType = FormatType.DateTime;
            DisplayFormat.FormatString = "d";
            EditFormat.FormatType = FormatType.DateTime;
            EditFormat.FormatString = "d";
        }

        public override string EditorTypeName { get { return "DateEdit"; } }
        public RepositoryItemTimeEdit CalendarTimeProperties { get { return calendarTimeProperties; } }
        public RepositoryItemTimeEdit VistaTimeProperties { get { return vistaTimeProperties; } }
        public DefaultBoolean VistaDisplayMode { get; set; }
        public DefaultBoolean VistaEditTime { get; set; }
        public DefaultBoolean CalendarTimeEditing { get; set; }
        public CalendarView CalendarView { get; set; }
        public bool ShowToday { get; set; } = true;
        public bool ShowWeekNumbers { get; set; }
        public DateTime NullDate { get; set; } = DateTime.MinValue;
        /// <summary>The earliest date that can be chosen; DateTime.MinValue for no limit.</summary>
        public DateTime MinValue { get { return minValue; } set { minValue = value; OnPropertiesChanged(); } }
        public DateTime MaxValue { get { return maxValue; } set { maxValue = value; OnPropertiesChanged(); } }

        /// <summary>The date pattern a DateTimePicker shows: the mask or format string, standard specifiers expanded.</summary>
        internal string GetPickerPattern(bool editing)
        {
            string format = Mask.EditMask.Length > 0 && (editing || Mask.UseMaskAsDisplayFormat) ? Mask.EditMask
                : (editing && !EditFormat.IsEmpty ? EditFormat : DisplayFormat).FormatString;
            return ExpandPattern(format);
        }

        internal static string ExpandPattern(string format)
        {
            var info = CultureInfo.CurrentCulture.DateTimeFormat;
            switch (format)
            {
                case null: case "": case "d": return info.ShortDatePattern;
                case "D": return info.LongDatePattern;
                case "g": return info.ShortDatePattern + " " + info.ShortTimePattern;
                case "G": return info.ShortDatePattern + " " + info.LongTimePattern;
                case "f": return info.LongDatePattern + " " + info.ShortTimePattern;
                case "F": return info.FullDateTimePattern;
                case "t": return info.ShortTimePattern;
                case "T": return info.LongTimePattern;
                case "M": case "m": return info.MonthDayPattern;
                case "Y": case "y": return info.YearMonthPattern;
                default: return format.Replace("{0:", "").Replace("}", "");
            }
        }

        /// <summary>No value, or the null date, shows NullText.</summary>
        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            if (editValue is DateTime && (DateTime)editValue == NullDate && NullDate != DateTime.MinValue) editValue = null;
            return base.GetDisplayText(format, editValue);
        }

        public override void Assign(RepositoryItem item)
        {
            base.Assign(item);
            var source = item as RepositoryItemDateEdit;
            if (source == null) return;
            minValue = source.minValue; maxValue = source.maxValue; NullDate = source.NullDate;
            VistaDisplayMode = source.VistaDisplayMode; VistaEditTime = source.VistaEditTime; CalendarView = source.CalendarView;
        }
    }
}

namespace DevExpress.XtraEditors
{
    public class DateEdit : PopupBaseEdit
    {
        public override string EditorTypeName { get { return "DateEdit"; } }
        public new RepositoryItemDateEdit Properties { get { return (RepositoryItemDateEdit)base.Properties; } }

        public event EventHandler DateTimeChanged;

        protected DateTimePicker Picker { get { return (DateTimePicker)InnerControl; } }
        protected override bool HasNativeDropDown { get { return true; } }
        protected override Control CreateInnerControl() { return new DateTimePicker { Format = DateTimePickerFormat.Custom }; }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            var picker = (DateTimePicker)inner;
            picker.ValueChanged += (s, e) => { if (!IsUpdatingDisplay) OnInnerValueChanged(); };
            picker.DropDown += (s, e) => BeginNativePopup();
            picker.CloseUp += (s, e) => EndNativePopup();
        }

        protected override void OnInnerTextChanged() { }

        /// <summary>The date; DateTime.MinValue for no value.</summary>
        public DateTime DateTime
        {
            get { return EditValue is DateTime ? (DateTime)EditValue : DateTime.MinValue; }
            set { EditValue = value; }
        }

        protected override object GetInnerValue()
        {
            var value = Picker.Value;
            return Properties.Mask.EditMask.Contains("H") || Properties.Mask.EditMask.Contains("h") || Properties.VistaEditTime == DefaultBoolean.True
                ? value : value.Date;
        }

        protected override void ShowValue(object value)
        {
            var picker = Picker;
            DateTime? date = value is DateTime ? (DateTime?)value : null;
            if (date == Properties.NullDate && Properties.NullDate != DateTime.MinValue) date = null;
            if (date.HasValue)
            {
                var clamped = date.Value < picker.MinDate ? picker.MinDate : date.Value > picker.MaxDate ? picker.MaxDate : date.Value;
                if (picker.Value != clamped) picker.Value = clamped;
                picker.CustomFormat = Properties.GetPickerPattern(ContainsFocus);
            }
            else
            {
                // A custom format of a space shows a blank picker: the editor has no date.
                picker.CustomFormat = Properties.NullText.Length > 0 ? "'" + Properties.NullText.Replace("'", "") + "'" : " ";
            }
        }

        protected override void OnPropertiesChanged()
        {
            var picker = Picker;
            var p = Properties;
            picker.MinDate = p.MinValue > DateTimePicker.MinimumDateTime ? p.MinValue : DateTimePicker.MinimumDateTime;
            picker.MaxDate = p.MaxValue > DateTime.MinValue && p.MaxValue < DateTimePicker.MaximumDateTime ? p.MaxValue : DateTimePicker.MaximumDateTime;
            picker.Enabled = !p.ReadOnly;
            base.OnPropertiesChanged();
        }

        /// <summary>Ctrl+Delete and Ctrl+0 clear the date.</summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || Properties.ReadOnly || Properties.AllowNullInput == DefaultBoolean.False) return;
            if (e.KeyData == (Keys.Control | Keys.Delete) || e.KeyData == (Keys.Control | Keys.D0))
            {
                ChangeEditValue(null, true);
                UpdateDisplay();
                e.Handled = true;
            }
        }

        public override void ShowPopup() { if (!IsPopupOpen && Picker.IsHandleCreated) { Picker.Focus(); SendKeys.Send("%{DOWN}"); } }
        protected override void ClosePopup(PopupCloseMode mode) { if (IsPopupOpen) SendKeys.Send("{ESC}"); }

        protected override void SetText(string text)
        {
            DateTime date;
            EditValue = string.IsNullOrWhiteSpace(text) ? null : DateTime.TryParse(text, out date) ? date : EditValue;
        }

        protected override void OnEditValueChanged()
        {
            base.OnEditValueChanged();
            DateTimeChanged?.Invoke(this, EventArgs.Empty);
        }

        public override void Reset() { EditValue = null; }
    }

    public class TimeEdit : BaseSpinEdit
    {
        public override string EditorTypeName { get { return "TimeEdit"; } }
        public new RepositoryItemTimeEdit Properties { get { return (RepositoryItemTimeEdit)base.Properties; } }

        DateTimePicker Picker { get { return (DateTimePicker)InnerControl; } }
        protected override Control CreateInnerControl() { return new DateTimePicker { Format = DateTimePickerFormat.Custom, ShowUpDown = true }; }

        protected override void HookInnerControl(Control inner)
        {
            base.HookInnerControl(inner);
            ((DateTimePicker)inner).ValueChanged += (s, e) => { if (!IsUpdatingDisplay) OnInnerValueChanged(); };
        }

        protected override void OnInnerTextChanged() { }

        /// <summary>The time, on the date of the value; today's date at midnight for no value.</summary>
        public DateTime Time
        {
            get
            {
                if (EditValue is DateTime) return (DateTime)EditValue;
                if (EditValue is TimeSpan) return DateTime.Today + (TimeSpan)EditValue;
                return DateTime.Today;
            }
            set { EditValue = value; }
        }

        protected override object GetInnerValue()
        {
            var value = Picker.Value;
            if (EditValue is TimeSpan) return value.TimeOfDay;
            return EditValue is DateTime ? ((DateTime)EditValue).Date + value.TimeOfDay : value;
        }

        protected override void ShowValue(object value)
        {
            var picker = Picker;
            if (value == null || value is DBNull) { picker.CustomFormat = " "; return; }
            var time = value is TimeSpan ? DateTime.Today + (TimeSpan)value : value is DateTime ? (DateTime)value : DateTime.Today;
            if (time >= picker.MinDate && time <= picker.MaxDate && picker.Value != time) picker.Value = time;
            string format = Properties.Mask.EditMask.Length > 0 ? Properties.Mask.EditMask : Properties.DisplayFormat.FormatString;
            picker.CustomFormat = RepositoryItemDateEdit.ExpandPattern(format.Length > 0 ? format : "T");
        }

        protected override void OnPropertiesChanged()
        {
            Picker.Enabled = !Properties.ReadOnly;
            base.OnPropertiesChanged();
        }
    }
}

namespace DevExpress.XtraEditors.Calendar
{
    public class CustomDrawDayNumberCellEventArgs : EventArgs
    {
        public CustomDrawDayNumberCellEventArgs(DateTime date, bool selected, bool inactive, AppearanceObject style)
        {
            Date = date; Selected = selected; Inactive = inactive; Style = style;
        }
        public DateTime Date { get; private set; }
        public bool Selected { get; private set; }
        public bool Inactive { get; private set; }
        public bool Today { get { return Date.Date == DateTime.Today; } }
        public AppearanceObject Style { get; private set; }
        public bool Handled { get; set; }
        public Graphics Graphics { get; set; }
        public Rectangle Bounds { get; set; }
    }
    public delegate void CustomDrawDayNumberCellEventHandler(object sender, CustomDrawDayNumberCellEventArgs e);
}

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// A month calendar. Its date is DateTime (EditValue); the selection runs from SelectionStart to the day
    /// before SelectionEnd. CustomDrawDayNumberCell is raised for each day shown; days a handler makes bold
    /// are shown bold.
    /// </summary>
    public class CalendarControl : MonthCalendar
    {
        readonly RepositoryItemTimeEdit calendarTimeProperties = new RepositoryItemTimeEdit();
        readonly AppearanceObject appearanceCalendar = new AppearanceObject();
        CalendarSelectionMode selectionMode;

        public event CustomDrawDayNumberCellEventHandler CustomDrawDayNumberCell;
        public event EventHandler DateTimeChanged;
        public event EventHandler EditDateModified;

        public CalendarControl()
        {
            MaxSelectionCount = 1;
            appearanceCalendar.Changed += (s, e) => { if (appearanceCalendar.Options.UseFont) Font = appearanceCalendar.Font; };
        }

        public RepositoryItemTimeEdit CalendarTimeProperties { get { return calendarTimeProperties; } }
        public AppearanceObject AppearanceCalendar { get { return appearanceCalendar; } }
        public DefaultBoolean ShowYearNavigationButtons { get; set; }
        public DateEditCalendarViewType View { get; set; }
        public bool HighlightHolidays { get; set; }
        public Padding CellPadding { get; set; }

        public CalendarSelectionMode SelectionMode
        {
            get { return selectionMode; }
            set { selectionMode = value; MaxSelectionCount = value == CalendarSelectionMode.Multiple ? 366 : 1; }
        }

        /// <summary>The chosen date (the start of the selection).</summary>
        public DateTime DateTime
        {
            get { return base.SelectionStart; }
            set { if (value != base.SelectionStart || base.SelectionEnd != value) SetDate(value); }
        }

        public object EditValue { get { return DateTime; } set { if (value is DateTime) DateTime = (DateTime)value; } }

        /// <summary>The day after the last selected day.</summary>
        public new DateTime SelectionEnd { get { return base.SelectionEnd.Date.AddDays(1); } set { base.SelectionEnd = value.Date.AddDays(-1); } }

        protected override void OnDateChanged(DateRangeEventArgs drevent)
        {
            base.OnDateChanged(drevent);
            DateTimeChanged?.Invoke(this, EventArgs.Empty);
            EditDateModified?.Invoke(this, EventArgs.Empty);
            RaiseCustomDraw();
        }

        /// <summary>Raises CustomDrawDayNumberCell for every day shown and shows bold the days made bold.</summary>
        public override void Refresh()
        {
            RaiseCustomDraw();
            base.Refresh();
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            RaiseCustomDraw();
        }

        void RaiseCustomDraw()
        {
            if (CustomDrawDayNumberCell == null) return;
            var range = IsHandleCreated ? GetDisplayRange(false) : new SelectionRange(base.SelectionStart.AddDays(-42), base.SelectionStart.AddDays(42));
            var bold = new List<DateTime>();
            for (var day = range.Start.Date; day <= range.End.Date; day = day.AddDays(1))
            {
                var style = new AppearanceObject { Font = Font };
                bool selected = day >= base.SelectionStart.Date && day <= base.SelectionEnd.Date;
                var e = new CustomDrawDayNumberCellEventArgs(day, selected, day.Month != base.SelectionStart.Month, style);
                CustomDrawDayNumberCell(this, e);
                if (style.Font.Bold) bold.Add(day);
            }
            BoldedDates = bold.ToArray();
        }
    }
}
