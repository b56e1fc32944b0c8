/*
 * Shows a date or date-time attribute in a DevExpress DateEdit inside a panel, with an optional
 * Calc button that evaluates a formula into a date. Initialise reads the configuration table to
 * choose the edit mask, whether only the date part is kept, the limits, nullability, the starting
 * value and whether the Calc button shows. It must run before values are set, because SetValue
 * depends on those settings. Values come in through SetValue, which converts them to local time
 * for display, and go out through Value, which passes them back to the model through the
 * DateTimeUtil UTC helpers. The private dateTime field is shared by those two members and by the
 * editor's change handler. Calculate puts the other attributes' values and time-span shorthands
 * into the formula before handing it to the calculation engine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Tag.Language;
using CMS.Business.Util;
using CMS.Config;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.XtraEditors.Controls;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// DateTypeRenderer - renders DateTimes for DataDriven
    /// <para/>
    /// Changed to support New kind of Date object (IE. its a simple widget that displays date)
    /// </summary>
    public class DateTypeRenderer : ADefaultRenderer, IRendererEx
    {
        #region Constant Members

        /// <summary>
        /// Keys read from the configuration table in Initialise; values for the nullable and
        /// checked keys count as true only when they equal "true", ignoring case.
        /// </summary>
        private const string MIN_DATE = "mindate";
        private const string MAX_DATE = "maxdate";
        private const string DEFAULT_DATE = "defaultdate";
        public const string NULLABLE = "nullable";
        private const string CHECKED = "checked";
        /// <summary>
        /// The time and date format keys are public and static, and ToDisplayValue reads the same
        /// keys from the attribute model to build its print format.
        /// </summary>
        public static string TIME_FORMAT = "timeformat"; //used for new Time component.
        public static string DATE_FORMAT = "dateformat"; //used for new Date component.

        #endregion

        #region Instance Members

        /// <summary>
        /// panel is the value control returned by getValueControl; it holds fillPanel, which docks
        /// the editor, and rightPanel, which holds the Calc button and is shown only when a formula
        /// is configured.
        /// </summary>
        protected System.Windows.Forms.Panel panel;
        protected System.Windows.Forms.Panel fillPanel;
        protected System.Windows.Forms.Panel rightPanel;
        protected DevExpress.XtraEditors.DateEdit dateEdit;
        protected System.Windows.Forms.Button calcButton;
        /// <summary>
        /// When true, Initialise and SetValue drop the time of day, and the Value getter takes its
        /// date-only branch; set from the format keys in Initialise.
        /// </summary>
        private bool dateOnly = false;
        /// <summary>
        /// Set from the checked key for nullable editors; while it is true, the first SetValue at
        /// or below the minimum date clears both this flag and the editor.
        /// </summary>
        private bool check = false;
        /// <summary>
        /// Formula text evaluated by the Calc button; empty unless configured.
        /// </summary>
        private string formula = string.Empty;
        /// <summary>
        /// Set by every editor change and reset whenever the editor gains or loses focus, so
        /// HasUserFocus reports only edits made during the current focus.
        /// </summary>
        private bool changed = false;
        /// <summary>
        /// Read once per instance; when false, OnDateEditSpin marks spin events handled so the
        /// editor does not apply them.
        /// </summary>
        private bool allowScroll = CMSConfigurationSettings.GetConfigBoolean("cms.dateedit.allowscroll", true);

        //Support DD readonly - IE. just make read only.
        private bool readOnly = false;

        private System.ComponentModel.IContainer components = null;
        #endregion

        #region Static Members

        /// <summary>
        /// Configuration key for the date formula; a non-empty value shows the Calc button.
        /// </summary>
        private static string FORMULA = "formula";

        #endregion

        #region Construction

        /// <summary>
        /// Construction
        /// </summary>
        public DateTypeRenderer()
        {
            // The designer layout must exist before CustomInitializeComponent hooks the editor's
            // focus events.
            InitializeComponent();
            CustomInitializeComponent();
        } // End of DateTypeRenderer()

        #endregion

        #region Events

        /// <summary>
        /// Raised from OnDateEditChanged only while notifyingChanges is true and the renderer is
        /// not display-only.
        /// </summary>
        public override event EventHandler ValueChanged;

        #endregion

        #region IDataDrivenAttributeRenderer implementation

        /// <summary>
        /// Returns false only when the base initialisation fails. Order matters: the mask and
        /// dateOnly are settled first and AllowNullInput next, because each later Value assignment
        /// goes through SetValue, which truncates by dateOnly and checks nullability. The change
        /// and spin handlers are attached after those assignments, so on first initialisation they
        /// write the internal value directly without raising ValueChanged.
        /// </summary>
        public override bool Initialise(System.Collections.Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes)) return false;

            // With no table, the mask, limits and nullability are left as the designer set them,
            // and dateOnly stays false.
            if (configAttributes == null)
            {
                return true; //this will create an empty control.
            }

            // With both formats the mask is the date format, a space, then the time format;
            // dd/MM/yyyy and HH:mm give "dd/MM/yyyy HH:mm".
            if (configAttributes.ContainsKey(TIME_FORMAT) && configAttributes.ContainsKey(DATE_FORMAT))
            {
                dateOnly = false; //full datetime.
                dateEdit.Properties.Mask.EditMask = string.Format("{0} {1}", configAttributes[DATE_FORMAT].ToString(), configAttributes[TIME_FORMAT].ToString());
            }
            else if (configAttributes.ContainsKey(TIME_FORMAT))
            {
                // With a time format only, the mask pairs the short date pattern with that time
                // format, so the date part can still be edited.
                dateOnly = false; //Time only but still DateTime.
                dateEdit.Properties.Mask.EditMask = String.Format("{0} {1}", DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern), configAttributes[TIME_FORMAT].ToString());
            }
            else if (configAttributes.ContainsKey(DATE_FORMAT))
            {
                string dateFormat = Convert.ToString(configAttributes[DATE_FORMAT]);

                // The date is kept alone only if the format has no "hh" in any case and no
                // lowercase "mm", "ss" or "tt"; "dd/MM/yyyy" gives true, while "dd/MM/yyyy HH:mm"
                // gives false.
                dateOnly = dateFormat.IndexOf("hh", StringComparison.CurrentCultureIgnoreCase) == -1
                        && dateFormat.IndexOf("mm") == -1
                        && dateFormat.IndexOf("ss") == -1
                        && dateFormat.IndexOf("tt") == -1;

                dateEdit.Properties.Mask.EditMask = dateFormat;
            }
            else //Default.
            {
                dateOnly = true; //defaults to date.
                dateEdit.Properties.Mask.EditMask = CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern);
            }


            // The editor stays enabled but becomes read-only, and the readOnly flag keeps it
            // read-only when DisplayOnly is later cleared.
            if (configAttributes.ContainsKey(READONLY) && string.Compare((configAttributes[READONLY] as string), bool.TrueString, true) == 0)
            { //For support readonly from DD Model.
                this.ValueControl.Enabled = true;
                this.dateEdit.Enabled = true;
                this.dateEdit.Properties.ReadOnly = true;
                this.readOnly = true;
            }

            // An unparseable limit falls back to the DateTimeUtil bound, because TryParse resets
            // dtEdit to its default on failure.
            if (configAttributes.ContainsKey(MIN_DATE))
            {
                DateTime dtEdit = DateTimeUtil.MIN_VALUE;

                dateEdit.Properties.MinValue =
                    DateTime.TryParse(Convert.ToString(configAttributes[MIN_DATE]), out dtEdit) ? dtEdit : DateTimeUtil.MIN_VALUE;
            }
            else
            {
                dateEdit.Properties.MinValue = DateTimeUtil.MIN_VALUE;
            }


            if (configAttributes.ContainsKey(MAX_DATE))
            {
                DateTime dtEdit = CMS.Business.Util.DateTimeUtil.MAX_VALUE;

                dateEdit.Properties.MaxValue =
                    DateTime.TryParse(Convert.ToString(configAttributes[MAX_DATE]), out dtEdit) ? dtEdit : CMS.Business.Util.DateTimeUtil.MAX_VALUE;
            }
            else
            {
                dateEdit.Properties.MaxValue = CMS.Business.Util.DateTimeUtil.MAX_VALUE;
            }

            // When the key is present, only "true" in any case makes the editor nullable, so "yes"
            // or an empty value makes it non-nullable; a missing key leaves it nullable.
            if (configAttributes.ContainsKey(NULLABLE))
            { //default is nullable.
                dateEdit.Properties.AllowNullInput = string.Compare(Convert.ToString(configAttributes[NULLABLE]), bool.TrueString, true) == 0 ? DefaultBoolean.True : DefaultBoolean.False;
            }
            else
            {
                dateEdit.Properties.AllowNullInput = DefaultBoolean.True;
            }

            bool initialised = false;
            // A non-nullable editor always starts at the current date or date-time; a nullable one
            // starts empty unless the checked key is true.
            if (dateEdit.Properties.AllowNullInput == DefaultBoolean.False)
            {
                // Do not intialise with any value when it is nullable by default
                Value = dateOnly ? DateTime.Now.Date : DateTime.Now;
                initialised = true;
            }
            else
            {
                check = configAttributes.ContainsKey(CHECKED) && string.Compare(Convert.ToString(configAttributes[CHECKED]), bool.TrueString, true) == 0;
                if (check)
                {
                    Value = dateOnly ? DateTime.Now.Date : DateTime.Now;
                    initialised = true;
                }
            }

            // A default date overrides any starting value chosen above; an unparseable one is
            // passed on as MIN_VALUE, and initialised is set either way.
            if (configAttributes.ContainsKey(DEFAULT_DATE))
            {
                // Set the date 
                DateTime defaultDate = DateTimeUtil.MIN_VALUE;
                defaultDate = DateTime.TryParse(Convert.ToString(configAttributes[DEFAULT_DATE]), out defaultDate) ? defaultDate : DateTimeUtil.MIN_VALUE;
                Value = dateOnly ? defaultDate.Date : defaultDate;
                initialised = true;
            }

            // A formula shows the Calc button; an empty formula hides it, just as a missing key
            // does.
            if (configAttributes.ContainsKey(FORMULA) && !string.IsNullOrEmpty(Convert.ToString(configAttributes[FORMULA])))
            {
                this.rightPanel.Visible = true;
                this.formula = Convert.ToString(configAttributes[FORMULA]);
            }
            else
            {
                this.rightPanel.Visible = false;
            }

            // Register events
            dateEdit.EditValueChanged += OnDateEditChanged;
            dateEdit.Spin += OnDateEditSpin;

            // Once a starting value has been set, it is written back to the model attribute, but
            // only when the attribute holds null or a DateTime no later than MIN_VALUE, so a real
            // stored date is never overwritten here.
            if (initialised && ( info != null && attributeModel != null) )
            {
                IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeModel.Name, info);
                if (attribute != null && ( attribute.Value == null || (attribute.Value is DateTime && !(((DateTime)attribute.Value).Ticks > DateTimeUtil.MIN_VALUE.Ticks)))  ) attribute.Value = Value;
            }

            // Mouse-wheel changes are always off; spinning is controlled separately by allowScroll
            // in OnDateEditSpin.
            dateEdit.Properties.AllowMouseWheel = false;

            return true;
        } // End of Initialise(...)

        /// <summary>
        /// Is this renderer in a state in which it will not be changed via an external event?
        /// For example a DataGridView will not override the value if the user has the cell
        /// focussed.
        /// </summary>
        public override bool HasUserFocus
        {
            // True only while the editor has focus and has changed since focus last moved, because
            // OnFocusChanged clears changed on both gain and loss.
            get { return dateEdit.EditorContainsFocus && changed; }
        } // End of HasUserFocus

        #endregion

        #region IDataDrivenAttributeRenderer Members

        /// <summary>
        /// Set the display only property. We need to overrite this to fix issue
        /// with new DataEdit control disabling.
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return displayOnly;
            }
            set
            {
                // The Calc button follows display-only mode, and the editor stays read-only while
                // either display-only mode or the configured read-only flag holds.
                calcButton.Enabled = !value;

                displayOnly = value;
                dateEdit.Properties.ReadOnly = value || readOnly;
            }
        } // End of DisplayOnly

        /// <summary>
        /// Set the value of the control. Here we need to carefully do conversion.
        /// </summary>
        /// <param name="value"></param>
        public override void SetValue(object value, bool notifyChanges)
        {
            // notifyingChanges is swapped for this call and restored in finally, because assigning
            // EditValue below can raise OnDateEditChanged, which reads this flag to decide whether
            // to raise ValueChanged.
            bool saved = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;

            try
            {
                DateTime newDate = DateTimeUtil.MIN_VALUE;
                // Only strings that parse and DateTime values are accepted; null, unparseable text
                // or any other type leaves the current value untouched.
                if (value is string)
                {
                    if (!DateTime.TryParse(value as string, out newDate))
                    {
                       return;
                    }
                }
                else if (value is DateTime)
                {
                    newDate = (DateTime)value;
                }
                else
                {
                    return;
                }

                //Let's convert to LOCAL for proper UI display.
                newDate = (newDate.Kind == DateTimeKind.Unspecified) ? DateTimeUtil.AsLocalDt(newDate) : DateTimeUtil.ToLocalDt(newDate);

                // Truncation happens after the local conversion, so the day that is kept is the
                // local calendar day.
                newDate = dateOnly ? newDate.Date : newDate;

                // The lower bound is MIN_VALUE treated as UTC and shown in local time; any value
                // at or below it counts as empty.
                DateTime minValue = DateTimeUtil.ToLocalDt(DateTimeUtil.AsKind(DateTimeUtil.MIN_VALUE, DateTimeKind.Utc));

                // An empty value unchecks and clears a nullable, checked editor; the early return
                // skips the general empty case below.
                if (dateEdit.Properties.AllowNullInput == DefaultBoolean.True && check  && newDate <= minValue)
                { //If nullable and checked then we clear the check a.k.a 'checkbox'. 
                    check = false;
                    dateTime = DateTimeUtil.MIN_VALUE;
                    dateEdit.EditValue = null;
                    return;
                }

                // A non-nullable editor ignores empty values and keeps what it already shows.
                if (newDate <= minValue)
                {
                    if (dateEdit.Properties.AllowNullInput == DefaultBoolean.True)
                    {
                        dateEdit.EditValue = null;
                        dateTime = DateTimeUtil.MIN_VALUE;
                    }
                    return;
                }

                // Update the display
                dateEdit.EditValue = dateTime = newDate; // Assigning internal to display value .
            }
            finally
            {
                this.notifyingChanges = saved;
            }
        } // End of SetValue(...)


        //IMPORTANT - Added this because the UiWebControl (UWC) 'ConvertRequestValueToModel()' converts 'null' into a date of 01/01/0001.
        private DateTime dateTime = CMS.Business.Util.DateTimeUtil.MIN_VALUE;

        /// <summary>
        /// Get the display value
        /// </summary>
        public override object Value
        {
            get
            {
                // The getter updates the stored field, so after this check dateTime is either
                // Local or Utc, and the else branches below run only for Utc values.
                if (dateTime.Kind == DateTimeKind.Unspecified) {
                    dateTime = DateTime.SpecifyKind(dateTime, DateTimeKind.Local);
                }

                //Let's convert to UTC when passing back to the model. IE. fixing the LOCAL to UTC (was a bug!).
                if (dateOnly)
                { //Date is date only
                    // Date-only Local values go through AsKind, while full date-time Local values
                    // go through ToUtcDT; a Utc value goes to AsUtcDt, with only its date part
                    // when dateOnly is set.
                    return (dateTime.Kind == DateTimeKind.Local) ? DateTimeUtil.AsKind(dateTime, DateTimeKind.Utc) : DateTimeUtil.AsUtcDt(dateTime.Date);
                }
                else
                {
                    return (dateTime.Kind == DateTimeKind.Local) ? DateTimeUtil.ToUtcDT(dateTime) : DateTimeUtil.AsUtcDt(dateTime);
                }
            }
            set
            {
                // Setting through this property always notifies listeners; call SetValue with
                // false to set a value without raising ValueChanged.
                SetValue(value, true);
            }
        } // End of Value

        /// <summary>
        /// Copy a value into the component.
        /// </summary>
        public override object CopyValue
        {
            set
            {
                // A non-DateTime copy reassigns the current value, round-tripping it through the
                // getter and SetValue.
                Value = (value is DateTime) ? value : this.Value;
            }
        } // End of CopyValue

        #endregion

        #region Helper Methods

        /// <summary>
        /// Format the value for printing
        /// </summary>
        /// <returns></returns>
        public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
        {
            // Only DateTime values whose date is after MIN_VALUE's date are printed; null, other
            // types and the minimum give an empty string. The format is chosen from the attribute
            // model's keys the same way Initialise builds the mask, with the short date pattern
            // when neither key exists.
            if (attribute.Value != null && attribute.Value is DateTime && ((DateTime)attribute.Value).Date > CMS.Business.Util.DateTimeUtil.MIN_VALUE.Date)
            {
                string format = DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern);

                bool dtHasTime = false;
                if (attribute.Model.Attributes.ContainsKey(TIME_FORMAT) && attribute.Model.Attributes.ContainsKey(DATE_FORMAT))
                {
                    dtHasTime = true;
                    format = string.Format("{0} {1}", attribute.Model.Attributes[DATE_FORMAT].ToString(), attribute.Model.Attributes[TIME_FORMAT].ToString()).Trim();
                }
                else if (attribute.Model.Attributes.ContainsKey(TIME_FORMAT))
                {
                    dtHasTime = true;
                    format = string.Format("{0} {1}", DateTimeUtil.GetCustomFormat(CMSDateTimePattern.ShortDatePattern), attribute.Model.Attributes[TIME_FORMAT].ToString()).Trim();
                }
                else if (attribute.Model.Attributes.ContainsKey(DATE_FORMAT))
                {
                    format = attribute.Model.Attributes[DATE_FORMAT].ToString();

                    // This is the reverse of the dateOnly test in Initialise: any "hh" in any
                    // case, or a lowercase "mm", "ss" or "tt", marks the format as having a time.
                    dtHasTime = format.IndexOf("hh", StringComparison.CurrentCultureIgnoreCase) != -1
                                 || format.IndexOf("mm") != -1
                                 || format.IndexOf("ss") != -1
                                 || format.IndexOf("tt") != -1;
                }
                
                try
                {
                    DateTime dt = (DateTime)attribute.Value;
                    // Date-only formats print the stored day without conversion, so a UTC-kind
                    // midnight is not moved to a different local day.
                    if (dt.Kind == DateTimeKind.Utc  &&  dtHasTime)  dt = DateTimeUtil.ToLocalDt(dt);  //UTC to LOCAL only when has time.
                        
                    return dt.ToString(format);
                }
                catch (Exception ex)
                {
                    // A failure while formatting is logged, and the printed value becomes an empty
                    // string.
                    CMSLogger.Logger.Error(ex);
                    return string.Empty;
                }               
            }
            else
            {
                return string.Empty;
            }
        } // End of ToDisplayValue(...)


        protected override Control getValueControl()
        {
            // The value control is the panel rather than the editor alone, so layout and enabling
            // apply to the editor and the Calc button together.
            return this.panel;
        } // End of getValueControl()

        #endregion

        #region Event Handling

        private void OnDateEditSpin(object sender, SpinEventArgs e)
        {
            e.Handled = ! allowScroll; // event = true will block default scrolling. Defaulted to false.
           
        } // End of OnDateEditSpin(...)
        
        
        
        /// <summary>
        /// Process "ValueChanged" event.
        /// </summary>
        protected virtual void OnDateEditChanged(object sender, EventArgs e)
        {
            // Handles every EditValue change, whether from the user or from SetValue. It records
            // the change, copies the editor value into dateTime (storing null as MIN_VALUE), runs
            // validation, and raises ValueChanged only when notifications are on and the renderer
            // is not display-only.
            if (!(sender is DevExpress.XtraEditors.DateEdit)) return;

            changed = true;
            DevExpress.XtraEditors.DateEdit editor = sender as DevExpress.XtraEditors.DateEdit;
            dateTime = (editor.EditValue == null) ? CMS.Business.Util.DateTimeUtil.MIN_VALUE : (DateTime)editor.EditValue;
            
            //This is used for Date + Time.
            if (dateTime.Kind != DateTimeKind.Local) {
                // Non-local values go through AsLocalDt when Unspecified and ToLocalDt when Utc,
                // the same conversion SetValue applies on the way in.
                dateTime = dateTime.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsLocalDt(dateTime) : DateTimeUtil.ToLocalDt(dateTime);
            }
            

            // Validation runs even when notifications are suppressed, so SetValue with false still
            // validates.
            RunValidation();
            if (notifyingChanges)
            {
                if (!DisplayOnly && ValueChanged != null)
                {
                    ValueChanged(this, e);
                }
            }
        } // End of OnDateEditChanged


        /// <summary>
        /// Process Focus Changed event.
        /// </summary>
        private void OnFocusChanged(object sender, EventArgs e)
        {
            changed = false;
        } // End of OnFocusChanged(...)


        /// <summary>
        /// Calculate the value
        /// </summary>
        private void OnCalcClicked(object sender, System.EventArgs e)
        {
            // The result goes through the Value setter, so it is truncated for date-only editors
            // and can raise ValueChanged; on any failure Calculate returns the current value.
            Value = Calculate(formula);
        } // End of OnCalcClicked(...)


        /// <summary>
        /// Calculates the date from the formula.
        /// </summary>
        private DateTime Calculate(string formula)
        {
            // Builds a name-to-text table from every attribute in info, adds CurrentDate and Now,
            // substitutes each quoted name in the formula, replaces time-span shorthands such as
            // 60:m with tick counts, and hands the result to the calculation engine. Replacements
            // are made on the parameter, so the formula field stays intact for the next click, and
            // any exception returns the current value.
            try
            {
                Dictionary<string, string> values = new Dictionary<string, string>();

                foreach (IDataDrivenAttribute attribute in info.Attributes)
                {
                    // Each attribute's text starts as MAX_VALUE's short date string.
                    string value = DateTimeUtil.MAX_VALUE.ToShortDateString();
                    if (attribute == null || attribute.Value == null)
                    {
                        // For a missing attribute or a null value, this returns an empty quoted
                        // string.
                        value = ToCalculationString(attribute);
                    }
                    else
                    {
                        if (attribute.Value is DateTime)
                        {
                            DateTime time = Convert.ToDateTime((DateTime)attribute.Value);
                            // DateTime values are quoted in the current culture's default format,
                            // without any kind conversion.
                            value = string.Format("\"{0}\"", time.ToString());
                        }
                        else
                        {
                            // Other values are prepared for the engine and quoted when they are
                            // strings; a non-string that prepares to empty falls back to the
                            // MAX_VALUE date text.
                            value = CalculationEngine.Prepare(attribute.Value.ToString());
                            if (attribute.Value is string) value = string.Format("\"{0}\"", value);
                            if (string.IsNullOrEmpty(value)) value = DateTimeUtil.MAX_VALUE.ToShortDateString();
                        }
                    }

                    if (attribute != null)
                    {
                        values[attribute.Model.Name] = value;
                        if (attribute.Model.Attributes.ContainsKey("role"))
                        {
                            // A role key maps each semicolon-separated role name to the same
                            // value, so a formula can refer to an attribute by role as well as by
                            // name.
                            List<string> configuredRoles = new List<string>(attribute.Model.Attributes.GetString("role").Split(new char[] { ';' }));
                            foreach (string roleKey in configuredRoles)
                            {
                                values[roleKey] = value;
                            }
                        }
                    }
                    else
                    {
                        values[attribute.Model.Name] = value;
                    }
                }
                
                Dictionary<string, DateTime> specialKeyWords = new Dictionary<string, DateTime>()
                {
                    { "CurrentDate", DateTimeUtil.CurrentLocalTime },
                    { "Now", DateTimeUtil.CurrentLocalTime }
                };

                foreach (string key in specialKeyWords.Keys)
                {
                    // These entries are written after the attributes, so they replace any
                    // attribute named CurrentDate or Now.
                    values[key] = string.Format("\"{0}\"", specialKeyWords[key].ToString());
                }

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < SpecialTagConstants.QUOTATIONS.Length; i++)
                {
                    sb.Append(SpecialTagConstants.QUOTATIONS[i]);
                }

                // Builds a pattern that matches a name between any two of the quotation
                // characters; each key is formatted in and matched ignoring case, and the whole
                // match, quotes included, is replaced by the value.
                string pattern = string.Format("[{0}]{{0}}[{0}]", sb.ToString());

                foreach (string key in values.Keys)
                {
                    Regex regex =
                        new Regex(string.Format(pattern, key),
                                RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);

                    formula = regex.Replace(formula, values[key]);
                }

                // Matches a number, a colon and a unit letter, such as 60:m. The match ignores
                // case, but the unit is then compared exactly: s, m, h and d mean seconds,
                // minutes, hours and days, M means 31 days, y means 365 days, and any other letter
                // gives 0. For 60:m the tick string is 60 × 600,000,000 = 36,000,000,000.
                string timeSpanPattern = "([0-9])+:[s|m|h|d|M|y]"; // 60:m
                Dictionary<string, string> matchesDictionary = new Dictionary<string, string>();
                List<string> matches = new List<string>();

                foreach (Match m in Regex.Matches(formula, timeSpanPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    string[] split = m.Value.Split(new char[] { ':' });
                    long value = Convert.ToInt64(split[0]);
                    string match = "0";

                    if (split[1] == "s")
                    {
                        match = (new TimeSpan(0, 0, 1).Ticks * value).ToString();
                    }
                    else if (split[1] == "m")
                    {
                        match = (new TimeSpan(0, 1, 0).Ticks * value).ToString();
                    }
                    else if (split[1] == "h")
                    {
                        match = (new TimeSpan(1, 0, 0).Ticks * value).ToString();
                    }
                    else if (split[1] == "d")
                    {
                        match = (new TimeSpan(1, 0, 0, 0).Ticks * value).ToString();
                    }
                    else if (split[1] == "M")
                    {
                        match = (new TimeSpan(31, 0, 0, 0).Ticks * value).ToString();
                    }
                    else if (split[1] == "y")
                    {
                        match = (new TimeSpan(365, 0, 0, 0).Ticks * value).ToString();
                    }

                    matchesDictionary[match] = m.Value;
                    matches.Add(match);
                }

                // The longest tick strings are replaced first, so 11:d (9,504,000,000,000 ticks)
                // is rewritten before 1:d (864,000,000,000), which would otherwise also match
                // inside 11:d.
                matches.Sort(new SortedByLengthComparer());

                foreach (string key in matches)
                {
                    Regex regex =
                        new Regex(matchesDictionary[key],
                                RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout);
                    formula = regex.Replace(formula, key);
                }

                return CalculationEngine.Instance.CalculateDate(formula);
            }
            catch (ArgumentOutOfRangeException)
            {
                return (DateTime)this.Value;
            }
            catch (Exception)
            {
                return (DateTime)this.Value;
            }
        } // End of Calculate(...)


        /// <summary>
        /// Orders strings by descending length; strings of equal length compare as equal, so their
        /// relative order after sorting is not fixed.
        /// </summary>
        private class SortedByLengthComparer : IComparer<string>
        {
            public int Compare(string x, string y)
            {
                return y.Length.CompareTo(x.Length);
            }
        }

        /// <summary>
        /// Turns an attribute value into formula text. Null gives an empty quoted string, a
        /// DateTime goes to the overload below with the UI control's dateformat if there is one,
        /// numbers and booleans are written bare (for example 5 or True), and anything else is
        /// prepared and quoted.
        /// </summary>
        protected string ToCalculationString(IDataDrivenAttribute ddAttribute)
        {
            if (ddAttribute == null || ddAttribute.Value == null)
            {
                return "\"\"";
            }

            if (ddAttribute.Value is DateTime)
            {
                return ToCalculationString((DateTime)ddAttribute.Value,
                    ((ddAttribute.Model.UiControl != null)
                        && (ddAttribute.Model.UiControl.Attributes != null)
                        && (ddAttribute.Model.UiControl.Attributes.ContainsKey("dateformat")))
                            ? Convert.ToString(ddAttribute.Model.UiControl.Attributes["dateformat"]) : string.Empty);
            }
            else if (ddAttribute.Value is double
                || ddAttribute.Value is decimal
                || ddAttribute.Value is short
                || ddAttribute.Value is int
                || ddAttribute.Value is long
                || ddAttribute.Value is float
                || ddAttribute.Value is ushort
                || ddAttribute.Value is uint
                || ddAttribute.Value is ulong
                || ddAttribute.Value is bool)
            {
                return string.Format("{0}", ddAttribute.Value);
            }

            return string.Format("\"{0}\"", CalculationEngine.Prepare(Convert.ToString(ddAttribute.Value)));
        } // End of ToCalculationString(...)


        /// <summary>
        /// Converts the time to UTC first (Local values through ToUtcDT, Unspecified ones through
        /// AsUtcDt), then quotes it in the custom format or in DateTimeUtil's default form.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime, string customFormat)
        {
            string value = string.Empty;
            DateTime dateTimeUtc = dateTime;

            //toDateTime must be utc!
            if (DateTimeUtil.IsLocalKind(dateTime))
            {
                dateTimeUtc = DateTimeUtil.ToUtcDT(dateTime);
            }
            else if (!DateTimeUtil.IsUtcKind(dateTime))
            {
                dateTimeUtc = DateTimeUtil.AsUtcDt(dateTime);
            }
            
            
            if (!string.IsNullOrEmpty(customFormat))
            {
                value = string.Format("\"{0}\"", dateTimeUtc.ToString(customFormat));
            }
            else
            {
                value = string.Format("\"{0}\"", DateTimeUtil.ToString(dateTimeUtc, false ));
            }

            // A value that falls exactly on midnight gains " 00:00:00" just inside the closing
            // quote, unless the text already ends that way; with the format yyyy-MM-dd, the text
            // becomes the quoted date followed by 00:00:00.
            if ((dateTimeUtc == dateTimeUtc.Date) && (!value.EndsWith(" 00:00:00\"")))
            { //We will add a timestamp for times (IE. should help a little bit moving between dates.)
                value = value.Insert(value.Length - 1, " 00:00:00");
            }

            return value;
        } // End of ToCalculationString(...)

        #endregion

        #region Local Utilities

        /// <summary>
        /// CustomInitializeComponent
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.dateEdit.GotFocus += new EventHandler(OnFocusChanged);
            this.dateEdit.LostFocus += new EventHandler(OnFocusChanged);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            { //Hack that 'fixes' height on rendered but may not be ideal for all DD UIs.
                this.MaximumSize = new System.Drawing.Size(ADefaultRenderer.MAX_WIDTH, this.Height);
            }
               
        } // End of CustomInitializeComponent()


        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the child controls are disposed by
            // base.Dispose.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        } // End of Dispose(...)

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.dateEdit = new DevExpress.XtraEditors.DateEdit();
            this.calcButton = new System.Windows.Forms.Button();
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
            // dateEdit
            // 
            this.dateEdit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dateEdit.Location = new System.Drawing.Point(0, 0);
            this.dateEdit.Name = "dateEdit";
            this.dateEdit.Size = new System.Drawing.Size(344, 20);
            this.dateEdit.TabIndex = 1;
            this.dateEdit.Properties.NullText = "";
            this.dateEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.dateEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.dateEdit.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.dateEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.dateEdit.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.dateEdit.EditValue = null;
            // 
            // calcButton
            // 
            this.calcButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.calcButton.Location = new System.Drawing.Point(2, 0);
            this.calcButton.Name = "calcButton";
            this.calcButton.Size = new System.Drawing.Size(48, 20);
            this.calcButton.TabIndex = 1;
            this.calcButton.Text = "Calc";
            this.calcButton.Click += new System.EventHandler(this.OnCalcClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Controls.Add(this.dateEdit);
            this.fillPanel.Size = new System.Drawing.Size(346, 28);
            // 
            // rightPanel
            // 
            this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
            this.rightPanel.Size = new System.Drawing.Size(50, 28);
            this.rightPanel.Controls.Add(this.calcButton);
            // 
            // panel
            // 
            this.panel.Controls.Add(this.fillPanel);
            this.panel.Controls.Add(this.rightPanel);
            this.panel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel.Location = new System.Drawing.Point(93, 4);
            this.panel.Name = "dateEdit";
            this.panel.Size = new System.Drawing.Size(414, 24);
            this.panel.TabIndex = 1;
            // 
            // DateTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.ddLabel);
            this.Name = "DateTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();

        } // End of InitializeComponent()

        #endregion
    } // End of Class DateTypeRenderer
} // End of Namespace
