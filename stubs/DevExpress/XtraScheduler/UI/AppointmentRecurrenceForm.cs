// Stand-in for DevExpress (DevExpress.XtraScheduler.UI): the dialog that edits a pattern appointment's
// recurrence: its times, kind (daily, weekly, monthly, yearly), every how many periods, week days, day of
// the month or week of the month, month, and range (start; no end, a number of occurrences or an end date).
// OK keeps the edit in RecurrenceInfo and Pattern, "Remove Recurrence" closes with Abort, Cancel with Cancel.
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace DevExpress.XtraScheduler.UI
{
    public class AppointmentRecurrenceForm : XtraForm
    {
        readonly RecurrenceInfo recurrenceInfo = new RecurrenceInfo();
        readonly Appointment pattern;
        readonly DateTimePicker startTime = TimePicker(), endTime = TimePicker(), rangeStart = DatePicker(), rangeEnd = DatePicker();
        readonly ComboBox type = List(Enum.GetNames(typeof(RecurrenceType))), weekOfMonth = List(Enum.GetNames(typeof(WeekOfMonth)));
        readonly NumericUpDown periodicity = Number(1, 999), dayNumber = Number(1, 31), month = Number(1, 12), occurrences = Number(1, 999);
        readonly CheckBox[] weekDays;
        readonly RadioButton noEnd = new RadioButton { Text = "No end date", AutoSize = true }, endAfter = new RadioButton { Text = "End after (occurrences)", AutoSize = true },
            endBy = new RadioButton { Text = "End by", AutoSize = true };

        public AppointmentRecurrenceForm(Appointment pattern, FirstDayOfWeek firstDayOfWeek)
        {
            this.pattern = pattern.Copy();
            if (pattern.RecurrenceInfo != null) recurrenceInfo.Assign(pattern.RecurrenceInfo);
            Text = "Appointment Recurrence";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            // Only Monday shifts the order here: any other FirstDayOfWeek value, Saturday
            // included, starts the row of week-day boxes on Sunday, while DevExpress starts the
            // week on the day it is given.
            var days = Enumerable.Range(0, 7).Select(i => (DayOfWeek)(((firstDayOfWeek == FirstDayOfWeek.Monday ? 1 : 0) + i) % 7)).ToArray();
            weekDays = days.Select(d => new CheckBox { Text = CultureInfo.CurrentCulture.DateTimeFormat.GetAbbreviatedDayName(d), Tag = (WeekDays)(1 << (int)d), AutoSize = true }).ToArray();

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Padding = new Padding(8) };
            Row(layout, "Start", startTime);
            Row(layout, "End", endTime);
            Row(layout, "Recurs", type);
            Row(layout, "Every (periods)", periodicity);
            var dayPanel = new FlowLayoutPanel { AutoSize = true };
            dayPanel.Controls.AddRange(weekDays);
            Row(layout, "On", dayPanel);
            Row(layout, "Day of month", dayNumber);
            Row(layout, "Week of month", weekOfMonth);
            Row(layout, "Month", month);
            Row(layout, "Range start", rangeStart);
            var rangePanel = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.TopDown };
            rangePanel.Controls.AddRange(new Control[] { noEnd, endAfter, occurrences, endBy, rangeEnd });
            Row(layout, "Range end", rangePanel);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            var ok = new Button { Text = "OK" };
            ok.Click += (s, e) => { SaveValues(); DialogResult = DialogResult.OK; };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var remove = new Button { Text = "Remove Recurrence", AutoSize = true, DialogResult = DialogResult.Abort };
            buttons.Controls.AddRange(new Control[] { ok, cancel, remove });
            layout.Controls.Add(buttons);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            LoadValues();
        }

        /// <summary>The recurrence as edited (after OK).</summary>
        protected IRecurrenceInfo RecurrenceInfo { get { return recurrenceInfo; } }
        /// <summary>The pattern appointment as edited: its start and end times (after OK).</summary>
        protected Appointment Pattern { get { return pattern; } }

        void LoadValues()
        {
            startTime.Value = pattern.Start;
            endTime.Value = pattern.End;
            type.SelectedIndex = (int)recurrenceInfo.Type;
            periodicity.Value = Math.Max(1, Math.Min(999, recurrenceInfo.Periodicity));
            foreach (var box in weekDays) box.Checked = (recurrenceInfo.WeekDays & (WeekDays)box.Tag) != 0;
            dayNumber.Value = Math.Max(1, Math.Min(31, recurrenceInfo.DayNumber));
            weekOfMonth.SelectedIndex = (int)recurrenceInfo.WeekOfMonth;
            month.Value = Math.Max(1, Math.Min(12, recurrenceInfo.Month));
            rangeStart.Value = recurrenceInfo.Start.Date;
            occurrences.Value = Math.Max(1, Math.Min(999, recurrenceInfo.OccurrenceCount));
            rangeEnd.Value = recurrenceInfo.End.Date < rangeStart.Value ? rangeStart.Value : recurrenceInfo.End.Date;
            (recurrenceInfo.Range == RecurrenceRange.OccurrenceCount ? endAfter : recurrenceInfo.Range == RecurrenceRange.EndByDate ? endBy : noEnd).Checked = true;
        }

        void SaveValues()
        {
            var day = rangeStart.Value.Date;
            pattern.Start = day + startTime.Value.TimeOfDay;
            pattern.End = day + (endTime.Value.TimeOfDay < startTime.Value.TimeOfDay ? startTime.Value.TimeOfDay : endTime.Value.TimeOfDay);
            recurrenceInfo.Type = (RecurrenceType)type.SelectedIndex;
            recurrenceInfo.Periodicity = (int)periodicity.Value;
            recurrenceInfo.WeekDays = weekDays.Where(b => b.Checked).Aggregate((WeekDays)0, (all, b) => all | (WeekDays)b.Tag);
            recurrenceInfo.DayNumber = (int)dayNumber.Value;
            recurrenceInfo.WeekOfMonth = (WeekOfMonth)weekOfMonth.SelectedIndex;
            recurrenceInfo.Month = (int)month.Value;
            recurrenceInfo.Start = pattern.Start;
            recurrenceInfo.Duration = pattern.Duration;
            recurrenceInfo.OccurrenceCount = (int)occurrences.Value;
            recurrenceInfo.End = rangeEnd.Value.Date + pattern.End.TimeOfDay;
            recurrenceInfo.Range = endAfter.Checked ? RecurrenceRange.OccurrenceCount : endBy.Checked ? RecurrenceRange.EndByDate : RecurrenceRange.NoEndDate;
        }

        static void Row(TableLayoutPanel layout, string caption, Control control)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left });
            layout.Controls.Add(control);
        }

        static DateTimePicker TimePicker() { return new DateTimePicker { Format = DateTimePickerFormat.Time, ShowUpDown = true, Width = 100 }; }
        static DateTimePicker DatePicker() { return new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 120 }; }
        static ComboBox List(string[] items) { var box = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 120 }; box.Items.AddRange(items); return box; }
        static NumericUpDown Number(int min, int max) { return new NumericUpDown { Minimum = min, Maximum = max, Width = 60 }; }
    }
}
