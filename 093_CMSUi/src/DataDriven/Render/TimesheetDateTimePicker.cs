/*
 * Combines a time picker and a date picker into one timesheet date-time control. Value joins the
 * date part of the date picker with the time of day of the time picker. The setter splits a value
 * back across both pickers, dropping seconds unless second resolution is on. Changes in either
 * picker, including typed text in the time picker, are raised again as this control's
 * ValueChanged, with the control as sender.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Config;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Summary description for TimesheetDateTime.
    /// </summary>
    public class TimesheetDateTimePicker : System.Windows.Forms.UserControl
    {
        private System.Windows.Forms.DateTimePicker dateTimePicker;
        private DateTimePickerHrRes timePicker;

        /// <summary>
        /// Whether the Value setter keeps seconds. The constructor replaces this initializer with
        /// the "cms.timesheet.tosecond" setting, which defaults to true.
        /// </summary>
        bool _resolutionToSecond = true;
        private System.ComponentModel.IContainer components = null;
        public TimesheetDateTimePicker()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            CustomInitializeComponent();

            // Read after InitializeComponent, so a configured false overrides the field
            // initializer. The ResolutionToSecond property can still change it later.
            _resolutionToSecond = CMSConfigurationSettings.GetConfigBoolean("cms.timesheet.tosecond", true);
        }

        private void CustomInitializeComponent()
        {
            dateTimePicker.ValueChanged += new EventHandler(OnValueChanged);
            timePicker.ValueChanged += new EventHandler(OnValueChanged);
            timePicker.TextChanged += new EventHandler(TimePicker_TextChanged);
        }

        [field: NonSerialized]
        public event EventHandler ValueChanged;

        /// <summary>
        /// Produces two-digit hour and minute, a space, then the date in CustomFormat. Seconds are
        /// left out even when they are kept.
        /// </summary>
        public override string ToString()
        {
            StringBuilder Builder = new StringBuilder();
            Builder.Append(this.timePicker.Value.Hour.ToString("00"));
            Builder.Append(":");
            Builder.Append(this.timePicker.Value.Minute.ToString("00"));
            Builder.Append(" ");
            Builder.Append(dateTimePicker.Value.ToString(this.CustomFormat));
            return Builder.ToString();
        }

        /// <summary>
        /// These bounds apply to the date picker only.
        /// </summary>
        public DateTime MaxDate
        {
            get { return dateTimePicker.MaxDate; }
            set { dateTimePicker.MaxDate = value; }
        }


        public DateTime MinDate
        {
            get { return dateTimePicker.MinDate; }
            set { dateTimePicker.MinDate = value; }
        }

        private void OnValueChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        /// <summary>
        /// Raises ValueChanged on every text change of the time picker, as well as on its value
        /// changes.
        /// </summary>
        private void TimePicker_TextChanged(object sender, EventArgs e)
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        public DateTime Value
        {
            get
            {
                // Keeps only the calendar date, then adds the time picker's time of day, and
                // passes the result through AsLocalDt. For example, a date picker at 08:00 on some
                // day and a time picker at 14:30 give 14:30 on that day.
                var date = dateTimePicker.Value;
                date = date.Date;
                return DateTimeUtil.AsLocalDt(date.AddTicks(timePicker.Value.TimeOfDay.Ticks));
            }

            set
            {
                // Workout the minutes properly 
                timePicker.Value = new DateTime(value.Year, value.Month, value.Day, value.TimeOfDay.Hours, value.TimeOfDay.Minutes, this._resolutionToSecond ? value.TimeOfDay.Seconds : 0, value.Kind);
                // Sets the time picker first, then the date picker. Each raises its own
                // ValueChanged, so one assignment can fire this control's event twice.
                dateTimePicker.Value = value;
            }
        }

        public string CustomFormat
        {
            get { return dateTimePicker.CustomFormat; }
            set { dateTimePicker.CustomFormat = value; }
        }

        public TimeSpan Resolution
        {
            get { return timePicker.Resolution; }
            set { timePicker.Resolution = value; }
        }

        public bool ResolutionToSecond
        {
            get { return _resolutionToSecond; }
            set { _resolutionToSecond = value; }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.dateTimePicker = new System.Windows.Forms.DateTimePicker();
            this.timePicker = new DateTimePickerHrRes(System.DateTime.Now, new TimeSpan(0, 0, 0));
            this.SuspendLayout();
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.CustomFormat = "ddd dd MMM yyyy";
            this.dateTimePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePicker.Location = new System.Drawing.Point(35, 0);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(150, 20);
            this.dateTimePicker.TabIndex = 1;
            // 
            // timePicker
            // 
            this.timePicker.CustomFormat = "HH:mm";
            this.timePicker.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.timePicker.Location = new System.Drawing.Point(0, 0);
            this.timePicker.Name = "timePicker";
            this.timePicker.Size = new System.Drawing.Size(55, 20);
            this.timePicker.TabIndex = 0;
            // 
            // TimesheetDateTimePicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.timePicker);
            this.Name = "TimesheetDateTimePicker";
            this.Size = new System.Drawing.Size(154, 20);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
