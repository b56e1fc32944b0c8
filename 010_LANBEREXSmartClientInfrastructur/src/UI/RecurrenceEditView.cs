using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    /// <summary>
    /// Edits when a scheduled job runs, shown as a modal window: once, daily, on a weekday or on a day
    /// of the month, at a time of day, from a start date to an optional end date. OK writes the
    /// start, end and the trigger (its cron pattern, e.g. "0 30 9 ? * MON" for Mondays at 9:30, with
    /// the frequency chosen and this machine's time zone) into the job; DialogResult tells how the
    /// window was closed.
    /// </summary>
    [SmartPart]
    public class RecurrenceEditView : BaseView
    {
        private static readonly string[] Frequencies = { "Once", "Daily", "Weekly", "Monthly" };
        private readonly ScheduledJobDecorator _job;
        private readonly ComboBoxEdit frequencyComboBoxEdit = new ComboBoxEdit();
        private readonly DateTimePicker startDateTimePicker = new DateTimePicker { Format = DateTimePickerFormat.Custom, CustomFormat = "dd/MM/yyyy HH:mm" };
        private readonly CheckEdit endCheckEdit = new CheckEdit { Text = "Ends on" };
        private readonly DateTimePicker endDateTimePicker = new DateTimePicker { Format = DateTimePickerFormat.Short, Enabled = false };

        public RecurrenceEditView(ScheduledJobDecorator job)
        {
            _job = job;
            frequencyComboBoxEdit.Properties.Items.AddRange(Frequencies);
            frequencyComboBoxEdit.EditValue = "Daily";
            startDateTimePicker.Value = job.StartAt ?? DateTime.Today;
            if (job.EndAt.HasValue)
            {
                endCheckEdit.Checked = true;
                endDateTimePicker.Enabled = true;
                endDateTimePicker.Value = job.EndAt.Value;
            }
            endCheckEdit.CheckedChanged += (s, e) => endDateTimePicker.Enabled = endCheckEdit.Checked;

            var fields = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, Height = 90 };
            fields.Controls.AddRange(new Control[]
            {
                new Label { Text = "Runs", AutoSize = true }, frequencyComboBoxEdit,
                new Label { Text = "Starts at", AutoSize = true }, startDateTimePicker,
                endCheckEdit, endDateTimePicker
            });
            var okButton = new SimpleButton { Text = "OK", Dock = DockStyle.Right };
            var cancelButton = new SimpleButton { Text = "Cancel", Dock = DockStyle.Right };
            okButton.Click += (s, e) => Accept();
            cancelButton.Click += (s, e) => Close(DialogResult.Cancel);
            var buttons = new PanelControl { Dock = DockStyle.Bottom, Height = 28 };
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            Controls.AddRange(new Control[] { fields, buttons });
            Size = new System.Drawing.Size(360, 160);
        }

        /// <summary>How the window was closed: OK once the schedule is written into the job.</summary>
        public DialogResult DialogResult { get; private set; }

        /// <summary>
        /// The Quartz cron pattern (seconds, minutes, hours, day of month, month, day of week, year)
        /// of a frequency from a start: e.g. Weekly from Monday 9:30 gives "0 30 9 ? * MON".
        /// </summary>
        public static string GetCronPattern(string frequency, DateTime start)
        {
            switch (frequency)
            {
                case "Daily":
                    return string.Format("0 {0} {1} * * ?", start.Minute, start.Hour);
                case "Weekly":
                    return string.Format("0 {0} {1} ? * {2}", start.Minute, start.Hour, start.DayOfWeek.ToString().Substring(0, 3).ToUpperInvariant());
                case "Monthly":
                    return string.Format("0 {0} {1} {2} * ?", start.Minute, start.Hour, start.Day);
                default:
                    return string.Format("0 {0} {1} {2} {3} ? {4}", start.Minute, start.Hour, start.Day, start.Month, start.Year);
            }
        }

        private void Accept()
        {
            var frequency = (string)frequencyComboBoxEdit.EditValue;
            _job.StartAt = startDateTimePicker.Value;
            _job.EndAt = endCheckEdit.Checked ? endDateTimePicker.Value.Date : null;
            _job.TriggerData = SerializationUtils.ToJson(new Dictionary<string, string>
            {
                { "UIPattern", frequency },
                { "CronPattern", GetCronPattern(frequency, startDateTimePicker.Value) },
                { "TimeZoneID", TimeZoneInfo.Local.Id }
            });
            Close(DialogResult.OK);
        }

        private void Close(DialogResult result)
        {
            DialogResult = result;
            var form = FindForm();
            if (form != null)
                form.Close();
        }
    }
}
