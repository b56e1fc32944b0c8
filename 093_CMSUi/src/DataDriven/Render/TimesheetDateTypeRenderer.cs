/*
 * Renders a timesheet date-time field with a TimesheetDateTimePicker for editing. In display-only
 * mode, a read-only text box replaces the picker. Initialise applies optional resolution, format,
 * minimum, maximum and default-date settings from the config table; any setting that fails to
 * parse is logged and skipped. Only after that does it hook the change handlers. The value lives
 * in currentValue, which the picker handler stores as UTC and the Value getter converts to UTC if
 * it holds local time. Value and CopyValue both pass through SetValue's range check and
 * notification guard.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Summary description for DateTimeTimeSheetTypeRenderer.
    /// </summary>
    public class TimesheetDateTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// Config keys read by Initialise. Each of them is optional.
        /// </summary>
        private const string MIN_DATE = "mindate";
        private const string MAX_DATE = "maxdate";
        private const string DEFAULT_DATE = "defaultdate";
        private const string RESOLUTION = "resolution";
        private const string CUSTOM_FORMAT = "customformat";

        private TimesheetDateTimePicker dateTimePicker;
        /// <summary>
        /// Created in CustomInitializeComponent rather than in the designer method, and shown only
        /// when DisplayOnly is true.
        /// </summary>
        private ReadOnlyTextBox textLabel = null;

        /// <summary>
        /// Holds the field's value. It starts at DateTimeUtil.MIN_VALUE until a default, a picker
        /// change or SetValue replaces it.
        /// </summary>
        protected DateTime currentValue = DateTimeUtil.MIN_VALUE;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        public TimesheetDateTypeRenderer()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();

            CustomInitializeComponent();
        }

        #region IRenderer Members

        /// <summary>
        /// Indicates that the value has changed
        /// </summary>
        public override event EventHandler ValueChanged;

        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            if (configAttributes == null)
            {
                return false;
            }

            string customformat;
            string minvalue;
            string maxvalue;
            string defaultvalue;
            string resolution;

            // Read as whole minutes, so "15" gives a 15-minute step. A non-number is logged, and
            // the picker keeps its step.
            resolution = configAttributes[RESOLUTION] as string;
            try
            {
                if (!string.IsNullOrEmpty(resolution))
                {
                    dateTimePicker.Resolution = new TimeSpan(0, Convert.ToInt32(resolution), 0);
                }
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute resolution", e);
            }
            customformat = configAttributes[CUSTOM_FORMAT] as string;
            try
            {
                if (!string.IsNullOrEmpty(customformat))
                {
                    dateTimePicker.CustomFormat = customformat;
                }
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute customformat", e);
            }
            // Convert.ToDateTime parses with the current culture. On failure, the picker's bound
            // stays unchanged.
            minvalue = configAttributes[MIN_DATE] as string;
            try
            {
                if (!string.IsNullOrEmpty(minvalue))
                {
                    DateTime minvalueAsDate = Convert.ToDateTime(minvalue);
                    this.MinValue = minvalueAsDate;
                }
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute mindate", e);
            }
            maxvalue = configAttributes[MAX_DATE] as string;
            try
            {
                if (!string.IsNullOrEmpty(maxvalue))
                {
                    DateTime maxvalueAsDate = Convert.ToDateTime(maxvalue);
                    this.MaxValue = maxvalueAsDate;
                }
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute maxdate", e);
            }
            // The bounds are set before the default, so a default outside them throws in the
            // picker and is logged.
            defaultvalue = configAttributes[DEFAULT_DATE] as string;
            try
            {
                if (!string.IsNullOrEmpty(defaultvalue))
                {
                    DateTime defaultvalueAsDate = Convert.ToDateTime(defaultvalue);
                    // The default is shown in local time. currentValue is set here directly
                    // because the ValueChanged handler is not attached until the end of
                    // Initialise.
                    dateTimePicker.Value = defaultvalueAsDate.ToLocalTime();
                    currentValue = DateTimeUtil.ToUtcDT(dateTimePicker.Value);
                }
            }
            catch (Exception e)
            {
                CMS.Business.Util.CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute defaultdate", e);
            }

            // Attached last, so applying the config settings above raises no ValueChanged.
            dateTimePicker.ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
            textLabel.TextChanged += new EventHandler(TextLabel_TextChanged);
            return true;
        }

        /// <summary>
        /// Copies the picker's value to currentValue as UTC. If the conversion throws, the error is
        /// logged and neither validation nor notification runs.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                currentValue = DateTimeUtil.ToUtcDT(dateTimePicker.Value);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                return;
            }
            this.RunValidation();

            // Listeners hear of a change only while notifications are on and the field is
            // editable.
            if (this.notifyingChanges && !this.DisplayOnly)
            {
                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, e);
                }
            }
        }

        /// <summary>
        /// Raises ValueChanged on text changes of the read-only box under the same guard.
        /// SetValue's text update triggers this when notifications are on.
        /// </summary>
        private void TextLabel_TextChanged(object sender, EventArgs e)
        {
            if (this.notifyingChanges && !this.DisplayOnly)
            {
                if (this.ValueChanged != null)
                {
                    this.ValueChanged(this, e);
                }
            }
        }

        public override bool DisplayOnly
        {
            get
            {
                return base.displayOnly;
            }
            set
            {
                // Swaps the visible control: the picker when editable, the read-only text box when
                // display-only.
                base.displayOnly = value;
                dateTimePicker.Visible = (value == false);
                textLabel.Visible = (value == true);
            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
            // Anything other than a DateTime, including null, is ignored.
            if (!(value is DateTime))
            {
                return;
            }

            DateTime currentValue = (DateTime)value;
            // Values outside the picker's MinDate to MaxDate are logged as a warning and dropped,
            // leaving the current value unchanged.
            if (currentValue < dateTimePicker.MinDate || currentValue > dateTimePicker.MaxDate)
            {
                CMS.Business.Util.CMSLogger.Logger.Warn(value + " is outside the min/max DateTimePicker range. Ignoring");
                return;
            }
            // The caller's notifyChanges applies only to this call, and the previous setting is
            // restored afterwards. For example, SetValue(x, false) while notifying sends no event
            // for x, and notifications then resume.
            bool _notifyingChanges = notifyingChanges;
            notifyingChanges = notifyChanges;
            // The local-time value goes to both the picker and the field. The Value getter
            // converts it back to UTC when it is read.
            dateTimePicker.Value = this.currentValue = currentValue.ToLocalTime();
            // Keeps the display-only text in step with the picker, in the picker's time-then-date
            // form.
            textLabel.Text = dateTimePicker.ToString();
            notifyingChanges = _notifyingChanges;
        }

        // UTC after getting
        public override object Value
        {
            get
            {
                // A local currentValue is converted to UTC and stored back, so later reads skip
                // the conversion. UTC or unspecified values are returned as they are.
                if (this.currentValue.Kind == DateTimeKind.Local)
                {
                    this.currentValue = DateTimeUtil.ToUtcDT(this.currentValue);
                }
                return this.currentValue;
            }
            set
            {
                this.SetValue(value, true);
            }
        }

        public override object CopyValue
        {
            set
            {
                // Anything that is not a DateTime is replaced by the current local time, and the
                // result is set with notifications on.
                this.Value = (value is DateTime) ? value : DateTime.Now;
            }
        }


        /// <summary>
        /// Non-DateTime values are ignored. The bound is applied to the date part of the picker.
        /// </summary>
        public override object MaxValue
        {
            set
            {
                if (!(value is DateTime))
                {
                    return;
                }

                dateTimePicker.MaxDate = (DateTime)value;
            }
        }


        public override object MinValue
        {
            set
            {
                if (!(value is DateTime))
                {
                    return;
                }

                dateTimePicker.MinDate = (DateTime)value;
            }
        }


        // Override
        protected override Control getValueControl()
        {
            return dateTimePicker;
        }

        /// <summary>
        /// Builds the text box on top of the picker, copying its anchor, position, size and tab
        /// index. It must run after InitializeComponent, which creates the picker.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.textLabel = new CMS.Ui.DataDriven.Forms.ReadOnlyTextBox();
            this.textLabel.Anchor = dateTimePicker.Anchor;
            this.textLabel.Location = dateTimePicker.Location;
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = dateTimePicker.Size;
            this.textLabel.TabIndex = dateTimePicker.TabIndex;
            this.textLabel.ReadOnly = true;
            this.Controls.Add(this.textLabel);
        }

        /// <summary>
        /// Base layout moves the picker, so the text box is realigned to stay exactly over it.
        /// </summary>
        public override void SetLocations(int width)
        {
            base.SetLocations(width);
            this.textLabel.Location = this.getValueControl().Location;
            this.textLabel.Size = this.getValueControl().Size;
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

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.dateTimePicker = new TimesheetDateTimePicker();
            this.SuspendLayout();
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // dateTimePicker
            // 
            this.dateTimePicker.Location = new System.Drawing.Point(95, 8);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker.TabIndex = 1;
            // 
            // TimesheetDateTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.ddLabel);
            this.Name = "TimesheetDateTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
