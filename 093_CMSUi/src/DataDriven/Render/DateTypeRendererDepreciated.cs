/*
 * Provides a Windows Forms date or date-and-time renderer built on a picker whose checkbox stands
 * for "no date", plus a second picker that snaps to a minute resolution.
 * DateTypeRendererDepreciated reads format, nullability, read-only, checked state, range and
 * default date from the Hashtable given to Initialise, and attaches its picker ValueChanged
 * handler only at the end, so setup values raise nothing. Values set from code go through SetValue
 * into DateTimePickerNull.BindMe, which decides the tick state and converts the DateTime kind to
 * local for display. User edits come back through OnValueChanged, which reads BindMe and stores a
 * converted value in currentValue. A read-only text box laid over the picker shows the short date
 * in display-only mode.
 */
namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Windows.Forms;

    using CMS.Business.Util;

    using DevExpress.Data.Mask;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Mask;
    using CMS.Ui.DataDriven.Forms;

    /// <summary>
    /// Renderer whose value is the DateTime held in currentValue; the picker holds the editable
    /// copy and textLabel the display-only copy, and SetValue updates both.
    /// </summary>
    public class DateTypeRendererDepreciated : ADefaultRenderer
    {
        /// <summary>
        /// Keys read from the Hashtable given to Initialise; each value is read as a string and the
        /// attribute is skipped when it is missing or empty.
        /// </summary>
        private const string MIN_DATE = "mindate";
        private const string MAX_DATE = "maxdate";
        private const string DEFAULT_DATE = "defaultdate";
        private const string NULLABLE = "nullable";
        private const string CHECKED = "checked";

        /// <summary>
        /// Built in InitializeComponent with a reference back to this renderer, which its BindMe
        /// setter reads for CheckedProperty and DateOnly.
        /// </summary>
        private DateTimePickerNull dateTimePicker;
        
        /// <summary>
        /// When true, a null, DBNull or unparseable value leaves the picker's checkbox ticked
        /// instead of clearing it, both in BindMe and in SetValue's string path. Initialise sets it
        /// from the "checked" attribute.
        /// </summary>
        public bool CheckedProperty
        {
            get
            {
                return _checkedProperty;
            }
            set
            {
                _checkedProperty = value;
            }
        }
        /// <summary>
        /// Created by CustomInitializeComponent at the picker's position and size; DisplayOnly
        /// shows it in place of the picker.
        /// </summary>
        private ReadOnlyTextBox textLabel = null;
        /// <summary>
        /// Selects the conversion used by OnValueChanged and BindMe: true keeps only the date,
        /// false keeps the time as well. Initialise sets it from which format keys are present.
        /// </summary>
        private bool dateOnly = true;
        /// <summary>
        /// Returned by Value; written by SetValue and OnValueChanged and never read back from the
        /// picker on its own.
        /// </summary>
        protected DateTime currentValue = DateTimeUtil.MIN_VALUE;
        bool _checkedProperty = false;
        /// <summary>
        /// InitializeComponent must run first, because CustomInitializeComponent copies the
        /// picker's anchor, location, size and tab index onto textLabel.
        /// </summary>
        public DateTypeRendererDepreciated ()
        {
            this.InitializeComponent ();
            this.CustomInitializeComponent ();
        }

        /// <summary>
        /// Raised only from OnValueChanged, and only while notifyingChanges is set and the renderer
        /// is not display-only.
        /// </summary>
        public override event EventHandler ValueChanged;

        /// <summary>
        /// Returns false when the base rejects the table or the table is null, otherwise true. Each
        /// attribute group is applied in turn; a value that fails to parse is logged and only that
        /// attribute is skipped.
        /// </summary>
        public override bool Initialise (Hashtable configAttributes)
        {
            if (!base.Initialise (configAttributes))
            {
                return false;
            }
            else
            {
                if (configAttributes == null) return false;

                #region Set if date or time or datetime
                // With both keys the custom format is the date pattern, two spaces, then the time
                // pattern; for example "dd/MM/yyyy" and "HH:mm" give "dd/MM/yyyy  HH:mm". A time
                // format alone is paired with the configured short date pattern.
                if (configAttributes.ContainsKey(TIME_FORMAT) && configAttributes.ContainsKey(DATE_FORMAT))
                {
                    this.dateOnly = false;
                    this.dateTimePicker.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker.CustomFormat = string.Format("{0}  {1}", configAttributes[DATE_FORMAT].ToString(), configAttributes[TIME_FORMAT].ToString());
                }
                else if (configAttributes.ContainsKey(TIME_FORMAT))
                {
                    this.dateOnly = false;
                    this.dateTimePicker.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker.CustomFormat = string.Format("{0}  {1}", DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern), configAttributes[TIME_FORMAT].ToString());
                }
                else if (configAttributes.ContainsKey(DATE_FORMAT))
                {
                    this.dateOnly = true;
                    this.dateTimePicker.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker.CustomFormat = string.Format("{0}", configAttributes[DATE_FORMAT].ToString());
                }
                else
                {
                    // With neither key the picker shows the configured short date pattern and the
                    // renderer stays date-only.
                    this.dateOnly = true;
                    this.dateTimePicker.Format = DateTimePickerFormat.Custom;
                    this.dateTimePicker.CustomFormat = string.Format("{0}", DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern));
                }

                #endregion 

                #region Nullable

                // "true" keeps the checkbox that the constructor already turned on, "false" hides
                // it so BindMe always returns the shown date; a value bool.Parse rejects is logged
                // and leaves the checkbox shown.
                string nullable = configAttributes[NULLABLE] as string;
                try
                {
                    if (!string.IsNullOrEmpty(nullable))
                    {
                        bool nul = bool.Parse(nullable);
                        this.dateTimePicker.ShowCheckBox = nul;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute nullable", e);
                }

                #endregion 
                #region Read-only

                // Only a case-insensitive match of "True" disables the picker; any other value
                // leaves it enabled.
                string readOnly = configAttributes[READ_ONLY_ATTR] as string;
                if (!string.IsNullOrEmpty(readOnly) && string.Compare(bool.TrueString, readOnly, true) == 0)
                {
                    this.dateTimePicker.Enabled = false;
                }
                #endregion

                #region Checked

                // Sets both the renderer flag and the picker's initial tick; an unparseable value
                // is logged and leaves both as they were.
                string checked_property = configAttributes[CHECKED] as string;
                try
                {
                    if (!string.IsNullOrEmpty(checked_property))
                    {
                        this.CheckedProperty = bool.Parse(checked_property);
                        this.dateTimePicker.Checked = CheckedProperty;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute checked", e);
                }
                #endregion 
                #region Min Date

                // Parsed with Convert.ToDateTime under the current culture and passed through
                // MinValue. Because MinDate is applied before MaxDate, each is checked against the
                // other's current setting, and a bound the picker rejects throws into the catch
                // below.
                string minDate = configAttributes[MIN_DATE] as string;
                try
                {
                    if (!string.IsNullOrEmpty(minDate))
                    {
                        DateTime newMin = Convert.ToDateTime(minDate);
                        this.MinValue = newMin;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute mindate", e);
                }

                #endregion 
                #region Max Date

                string maxDate = configAttributes[MAX_DATE] as string;
                try
                {
                    if (!string.IsNullOrEmpty(maxDate))
                    {
                        DateTime newMax = Convert.ToDateTime(maxDate);
                        this.MaxValue = newMax;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute maxdate", e);
                }

                #endregion 
                #region Default Date

                // Only the picker's shown date changes; currentValue stays as it was, since the
                // handler that would copy it is attached after this block.
                string defDate = configAttributes[DEFAULT_DATE] as string;
                try
                {
                    if (!string.IsNullOrEmpty(defDate))
                    {
                        DateTime def = Convert.ToDateTime(defDate);
                        this.dateTimePicker.Value = def;
                    }
                }
                catch (Exception e)
                {
                    CMSLogger.Logger.Error("Failed to parse DateTypeRenderer attribute defaultdate", e);
                }

                #endregion 

                // Fire event handlers if nessisary.
                this.dateTimePicker .ValueChanged += new EventHandler(this.OnValueChanged);
                return true;
            }
        }

        /// <summary>
        /// Reads the picker through BindMe, so an unticked checkbox yields DateTimeUtil.MIN_VALUE
        /// instead of the shown date. For date-only renderers a Local-kind value is relabelled as
        /// UTC with its clock time kept, and any other kind has its date part passed to AsUtcDt.
        /// Date-and-time values go through ToUtcDT when Local and AsUtcDt otherwise. If any of this
        /// throws, the error is logged and neither validation nor ValueChanged runs.
        /// </summary>
        private void OnValueChanged (object sender, EventArgs e)
        {
            try
            {
                DateTime checkDate = (DateTime)dateTimePicker.BindMe;
                if (this.dateOnly)
                    this.currentValue = checkDate.Kind == DateTimeKind.Local ? DateTime.SpecifyKind (checkDate, DateTimeKind.Utc) : checkDate.Date.AsUtcDt ();
                else
                    this.currentValue = checkDate.Kind == DateTimeKind.Local ? checkDate.ToUtcDT () : checkDate.AsUtcDt ();
            }
            catch (Exception ee)
            {
                CMSLogger.Logger.Error(ee);
                return;
            }
            // Validation runs on every successful change, even while SetValue has turned
            // notifications off.
            this.RunValidation();
            if (this.notifyingChanges && this.displayOnly == false && this.ValueChanged != null)
            {
                this.ValueChanged(this, e);
            }
        }



        /// <summary>
        /// Read by DateTimePickerNull.BindMe to choose between its date-only and date-and-time
        /// setters.
        /// </summary>
        public bool DateOnly
        {
            get
            {
                return this.dateOnly;
            }
        }

        /// <summary>
        /// Swaps which of the picker and textLabel is visible. The label text is refreshed only by
        /// SetValue, so it shows the last value set from code, not later edits in the picker.
        /// </summary>
        public override bool DisplayOnly
        {
            set
            {
                this.displayOnly = value;
                this.dateTimePicker.Visible = !value;
                this.textLabel.Visible = value;
            }
            get
            {
                return this.displayOnly;
            }
        }

        /// <summary>
        /// Accepts a DateTime or a string, and an empty string becomes DateTime.Now; any other type
        /// is ignored. An unparseable string clears the tick unless CheckedProperty holds it, and
        /// leaves currentValue unchanged.
        /// </summary>
        public override void SetValue (object value, bool notifyChanges)
        {
            if (value is string)
            {
                string tempDate = value as string;
                if (string.IsNullOrEmpty(tempDate))
                {
                    value = DateTime.Now;
                }
                else
                {
                    try
                    {
                        value = !string.IsNullOrEmpty(value as string) ? Convert.ToDateTime(value) : DateTime.Now;
                    }
                    catch (FormatException)
                    {
                        if (this.dateTimePicker.ShowCheckBox && !this.CheckedProperty)
                        {
                            this.dateTimePicker.Checked = false;
                        }
                        return;
                    }
                }
            }
            // Reached with a DateTime either passed in or parsed above; any other type leaves the
            // renderer unchanged.
            if (!(value is DateTime))
            {
                return;
            }

            DateTime date = (DateTime)value;

            // A date outside the control's absolute range or the configured MinDate and MaxDate
            // clears the tick and is logged, and it is not stored, so currentValue keeps its
            // previous value.
            if (date < DateTimePicker.MinimumDateTime || date > DateTimePicker.MaximumDateTime
                || date < dateTimePicker.MinDate || date > dateTimePicker.MaxDate)
            {
                this.dateTimePicker.Checked = false;
                CMSLogger.Logger.Warn(value.ToString() + " is outside the min/max DateTimePicker range. Ignoring");
                return;
            }

            // The flag is swapped only around the BindMe assignment, because that assignment can
            // raise the picker's ValueChanged and so OnValueChanged, which reads the flag. The
            // caller's setting is restored afterwards.
            var old = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;
            // currentValue first receives the raw date. If the picker's value actually changes,
            // OnValueChanged then overwrites it with the converted value; if not, the raw date,
            // with its original Kind, stays.
            this.dateTimePicker.BindMe = this.currentValue = date;
            this.notifyingChanges = old;
            // The label is blank for the two DateTimeUtil sentinel dates and otherwise shows the
            // short date pattern, even for date-and-time renderers.
            if (this.dateTimePicker.Value == DateTimeUtil.MIN_VALUE || this.dateTimePicker.Value == DateTimeUtil.INVALID_DATE)
            {
                this.textLabel.Text = string.Empty;
            }
            else
            {
                this.textLabel.Text = this.dateTimePicker.Value.ToString(DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern));
            }
            return;
        }

        /// <summary>
        /// The getter returns the DateTime boxed as object; the setter always notifies.
        /// </summary>
        public override object Value
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                this.SetValue(value, true);
            }
        }

        /// <summary>
        /// A non-DateTime value becomes an empty string, which SetValue turns into DateTime.Now.
        /// </summary>
        public override object CopyValue
        {
            set
            {
                if (value is DateTime)
                {
                    this.Value = value;
                }
                else
                {
                    this.Value = string.Empty;
                }
            }
        }

        /// <summary>
        /// Non-DateTime values are ignored. The picker throws when the date is below its MinDate or
        /// outside its supported range; Initialise catches this, but other callers get the
        /// exception.
        /// </summary>
        public override object MaxValue
        {
            set
            {
                if (!(value is DateTime))
                {
                    return;
                }
                this.dateTimePicker.MaxDate = (DateTime)value;

            }
        }

        /// <summary>
        /// Same rule as MaxValue: only a DateTime is applied, and the picker rejects a date above
        /// its MaxDate.
        /// </summary>
        public override object MinValue
        {
            set
            {
                if (!(value is DateTime)) return;

                this.dateTimePicker.MinDate = (DateTime)value;
            }
        }

        /// <summary>
        /// SetLocations uses this control's position and size to realign textLabel.
        /// </summary>
        protected override System.Windows.Forms.Control getValueControl ()
        {
            return this.dateTimePicker;
        }

        /// <summary>
        /// Puts a read-only text box over the picker so DisplayOnly can swap between them. With
        /// cms.renderer.fix.height on, the renderer cannot grow taller than its current height.
        /// </summary>
        private void CustomInitializeComponent ()
        {
            this.textLabel = new ReadOnlyTextBox();
            this.textLabel.Anchor = this.dateTimePicker.Anchor;
            this.textLabel.Location = this.dateTimePicker.Location;
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = this.dateTimePicker.Size;
            this.textLabel.TabIndex = this.dateTimePicker.TabIndex;
            this.textLabel.ReadOnly = true;
            this.Controls.Add(this.textLabel);
            if (Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
                this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
        }

        /// <summary>
        /// The base lays out the picker, so textLabel is copied from it only afterwards.
        /// </summary>
        public override void SetLocations (int width)
        {
            base.SetLocations(width);
            this.textLabel.Location = this.getValueControl().Location;
            this.textLabel.Size = this.getValueControl().Size;
        }

        protected override void Dispose (bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Field initialisers have already run, so dateOnly is true when the picker's BindMe is
        /// first assigned below, and no renderer handler is attached yet.
        /// </summary>
        private void InitializeComponent ()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.dateTimePicker = new CMS.Ui.DataDriven.Render.DateTimePickerNull(this);
            this.SuspendLayout();



            // 
            // ddLabel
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
            this.dateTimePicker.BindMe = System.DateTime.Now.Date;
            // When BindMe takes its ordinary path it ticks the box, so the tick is cleared here to
            // start the picker unticked.
            this.dateTimePicker.Checked = false;
            this.dateTimePicker.Location = new System.Drawing.Point(95, 8);
            this.dateTimePicker.Name = "dateTimePicker";
            this.dateTimePicker.ShowCheckBox = true;
            this.dateTimePicker.Size = new System.Drawing.Size(200, 20);
            this.dateTimePicker.TabIndex = 1;
            // 
            // DateTypeRendererDepreciated
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dateTimePicker);
            this.Controls.Add(this.ddLabel);
            this.Name = "DateTypeRendererDepreciated";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private static string READ_ONLY_ATTR = "readonly";
        private static string TIME_FORMAT = "timeformat";
        private static string DATE_FORMAT = "dateformat";
        private System.ComponentModel.IContainer components = null;
    }

    /// <summary>
    /// Picker that represents a missing date with its checkbox. BindMe returns
    /// DateTimeUtil.MIN_VALUE when the box is shown but unticked; on set it decides the tick state
    /// from the incoming value before converting its kind for display.
    /// </summary>
    public class DateTimePickerNull : System.Windows.Forms.DateTimePicker
    {
        /// <summary>
        /// Supplies CheckedProperty and DateOnly to the BindMe setter.
        /// </summary>
        private CMS.Ui.DataDriven.Render.DateTypeRendererDepreciated _renderer = null;
        public DateTimePickerNull(CMS.Ui.DataDriven.Render.DateTypeRendererDepreciated renderer):base()
        {
            this.ShowCheckBox = true;
            this._renderer = renderer;
        }
        /// <summary>
        /// With the checkbox hidden the shown date is always returned, so MIN_VALUE appears only
        /// for a shown, unticked box.
        /// </summary>
        public object BindMe
        {
            get
            {
                if(!this.ShowCheckBox || (this.ShowCheckBox && this.Checked))
                    return this.Value;
                else
                    return DateTimeUtil.MIN_VALUE;

            }
            // Cases in order: null or DBNull unticks unless CheckedProperty; an empty string shows
            // now and leaves the tick alone; an unparseable string unticks unless CheckedProperty;
            // any other non-DateTime unticks when the checkbox is shown. Parsed strings and
            // DateTimes continue to the checks below.
            set
            {
                if (Convert.IsDBNull(value) || value == null)
                {
                    if (this._renderer != null)
                    {
                        if (!this._renderer.CheckedProperty)
                        {
                            this.Checked = false;
                        }
                    }
                }
                else
                {
                    if (value is string)
                    {
                        if (string.IsNullOrEmpty((string)value))
                        {
                            if (this._renderer.DateOnly)
                                SetDateOnlyPickerValue(DateTime.Now);
                            else
                                SetDateAndTimePickerValue(DateTime.Now);
                            return;
                        }
                        else
                        {
                            try
                            {
                                value = !string.IsNullOrEmpty(value as string) ? Convert.ToDateTime(value) : DateTime.Now;
                            }
                            catch (FormatException)
                            {
                                if (this._renderer != null)
                                {
                                    if (!this._renderer.CheckedProperty)
                                    {
                                        this.Checked = false;
                                    }
                                }
                                return;
                            }
                        }
                    }
                    else if (!(value is DateTime) && this.ShowCheckBox)
                    {
                        this.Checked = false;
                        return;
                    }

                    // INVALID_DATE only unticks and leaves the shown date unchanged, while
                    // MIN_VALUE unticks and still pushes the date into Value.
                    if ((value is DateTime) && ((DateTime)value).Equals(DateTimeUtil.INVALID_DATE))
                    {
                        this.Checked = false;
                    }
                    else if ((value is DateTime) && ((DateTime)value).Equals(DateTimeUtil.MIN_VALUE))
                    {
                        this.Checked = false;
                        if (this._renderer.DateOnly)
                            SetDateOnlyPickerValue(((DateTime)value).Date);
                        else
                            SetDateOnlyPickerValue((DateTime)value);
                    }
                    else
                    {
                        // The box is ticked before the date is set, so a ValueChanged raised by
                        // the assignment reads the new date through BindMe.
                        this.Checked = true;
                        if (this._renderer.DateOnly)
                            SetDateOnlyPickerValue(((DateTime)value).Date);
                        else
                            SetDateAndTimePickerValue((DateTime)value);
                    }
                }
            }
        }

        /// <summary>
        /// The three branches cover every DateTimeKind, so Value is assigned on every call.
        /// </summary>
        private void SetDateAndTimePickerValue(DateTime dateTime)
        {
            if (dateTime.Kind == DateTimeKind.Local)
                this.Value = dateTime;
            else if (dateTime.Kind == DateTimeKind.Utc)
                this.Value = DateTimeUtil.ToLocalDt(dateTime);
            else if (dateTime.Kind == DateTimeKind.Unspecified)
                this.Value = DateTimeUtil.AsLocalDt(dateTime);
        }

        /// <summary>
        /// Truncates first, then relabels a UTC date as Local without shifting the clock, so the
        /// picker shows the same calendar day rather than one moved by the time zone offset.
        /// </summary>
        private void SetDateOnlyPickerValue(DateTime dateTime)
        {
            dateTime = dateTime.Date;
            if (dateTime.Kind == DateTimeKind.Local)
                this.Value = dateTime;
            else if (dateTime.Kind == DateTimeKind.Utc)
                this.Value = DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
            else if (dateTime.Kind == DateTimeKind.Unspecified)
                this.Value = DateTimeUtil.AsLocalDt(dateTime);
        }
    }

    /// <summary>
    /// A date picker that keeps its value on a given time resolution.
    /// </summary>
    public class DateTimePickerHrRes : DateTimePicker
    {

        /// <summary>
        /// The setter snaps the value down to the last multiple of Resolution's minute part before
        /// storing it in both the picker and currentValue.
        /// </summary>
        public DateTime CurrentValue
        {
            get
            {
                return this.currentValue;
            }
            set
            {
                TimeSpan resolution = this.Resolution;
                if (resolution.Minutes > 0)
                {
                    // Only the Minutes part of Resolution is used. A resolution whose Minutes part
                    // is zero, such as one hour or under a minute, stores the value unsnapped.
                    int fix = value.Minute % this.Resolution.Minutes;
                    // Removes the minutes past the last multiple together with the seconds; for
                    // example, Resolution 15 minutes and 10:37:42 give fix 7 and 10:30:00, plus
                    // any milliseconds.
                    DateTime minusSecs = value.Subtract(new TimeSpan(0, fix, value.Second));
                    
                    // Rebuilding from Ticks drops the Kind, so the stored value has Unspecified
                    // kind.
                    DateTime temp = new DateTime(minusSecs.Ticks);

                    if (this.Resolution.Minutes / 2 > fix)
                    {
                        temp.AddMinutes(this.Resolution.Minutes);
                    }

                    this.Value = minusSecs = temp;
                    this.currentValue = minusSecs;
                }
                else
                {
                    // With no whole-minute resolution the value is stored as given.
                    this.Value = this.currentValue = value;
                }
            }
        }

        /// <summary>
        /// Setting it re-applies CurrentValue, so the stored value snaps to the new resolution at
        /// once.
        /// </summary>
        public TimeSpan Resolution
        {
            get
            {
                return this.resolution;
            }
            set
            {
                this.resolution = value;
                this.CurrentValue = this.currentValue;
            }
        }

        /// <summary>
        /// Last accepted value; OnValueChanged and OnKeyDown measure steps from it.
        /// </summary>
        private DateTime currentValue = DateTime.Now;
        private TimeSpan resolution = new TimeSpan(0, 0, 0);

        /// <summary>
        /// Set by the Up and Down keys in OnKeyDown and cleared only when some other key is
        /// pressed.
        /// </summary>
        private bool keyUpInProgress = false;
        private bool keyDownInProgress = false;

        /// <summary>
        /// CurrentValue is set while resolution is still zero, so it is stored unsnapped and is
        /// snapped when Resolution is assigned on the next line.
        /// </summary>
        public DateTimePickerHrRes (DateTime currentValue, TimeSpan resolution) : base()
        {
            this.InitializeComponent ();
            this.CurrentValue = currentValue;
            this.Resolution = resolution;
        }

        /// <summary>
        /// While an arrow-key flag is set, a new value more than one Resolution past currentValue
        /// in that direction is undone by restoring currentValue. Any other change is accepted
        /// through CurrentValue, which snaps it. The base event is raised in both cases.
        /// </summary>
        protected override void OnValueChanged (System.EventArgs eventargs)
        {

            if ((this.keyUpInProgress && this.Value > this.currentValue.Add(this.resolution)) ||
                (this.keyDownInProgress && this.Value < this.currentValue.Subtract(this.resolution)))
            {
                this.Value = this.currentValue;
            }
            else
            {
                this.CurrentValue = this.Value;
            }
            base.OnValueChanged (eventargs);
        } // end OnValueChanged


        /// <summary>
        /// Up moves forward by Resolution's minute part and Down back by the full Resolution, both
        /// from currentValue. KeyDown handlers are not raised for these two keys; any other key
        /// clears both flags and is passed to the base.
        /// </summary>
        protected override void OnKeyDown (KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Up)
            {
                this.keyUpInProgress = true;
                this.Value = this.currentValue.AddMinutes(this.resolution.Minutes);
            }
            else if (e.KeyCode == Keys.Down)
            {
                this.keyDownInProgress = true;
                UInt64 ticks = (UInt64)this.currentValue.Subtract(this.resolution).Ticks;

                this.Value = new DateTime ((Int64)ticks);
            }
            else
            {
                this.keyUpInProgress = keyDownInProgress = false;
                base.OnKeyDown (e);
            }

        } // end OnKeyDown

        /// <summary>
        /// Created in InitializeComponent and released in Dispose.
        /// </summary>
        private Container components = null;

        protected override void
        Dispose (bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose ();
            }
            base.Dispose (disposing);
        }

        private void InitializeComponent ()
        {
            this.components = new System.ComponentModel.Container();
         }
    }
}
