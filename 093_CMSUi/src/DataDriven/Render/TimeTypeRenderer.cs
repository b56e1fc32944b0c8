/*
 * Renders an editable time value for data-driven forms: a DevExpress TimeEdit, a read-only text
 * box shown instead in display-only mode, and an optional "Calc" button that evaluates a
 * configured formula. Initialise reads the config attributes, may seed the current time into the
 * bound entity attribute, and only then attaches the edit-change handler. Programmatic values
 * enter through SetValue, while user edits go through OnTimeEditChanged, which stores
 * currentValue, validates and raises ValueChanged. Calculate substitutes quoted attribute names
 * and "N:unit" time tokens into the formula text, then hands it to CalculationEngine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Text;

using CMS;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Tag.Language;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

using DevExpress.XtraEditors;
using CMS.Business.Util;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Renderer class for DateTime type
    /// </summary>
    public class TimeTypeRenderer : ADefaultRenderer
    {
        /// <summary>
        /// Orders strings by descending length, so "100" sorts before "10"; Calculate uses it to
        /// order tick-count strings before substituting them.
        /// </summary>
        private class SortedByLengthComparer : IComparer<string>
        {
            #region IComparer<string> Members

            public int Compare(string x, string y)
            {
                return y.Length.CompareTo(x.Length);
            }

            #endregion
        }

        /// <summary>
        /// Config key whose value becomes both timeFormat and the editor's edit mask.
        /// </summary>
        private static string TIME_FORMAT = "timeformat";
        /// <summary>
        /// Config key; a case-insensitive "true" allows an empty value, any other value forbids it,
        /// and when the key is absent empty input is allowed.
        /// </summary>
        public const string NULLABLE = "nullable";
        /// <summary>
        /// Config key; a case-insensitive "true" makes Initialise pre-fill the current time even
        /// when empty input is allowed.
        /// </summary>
        public const string CHECKED = "checked";
        protected Panel panel;
        protected Panel fillPanel, rightPanel;
        protected TimeEdit timeEdit;
        protected Button calcButton;
        /// <summary>
        /// Read-only overlay placed at the editor's position; DisplayOnly shows either it or the
        /// editor, never both, and SetValue keeps its text equal to the editor's.
        /// </summary>
        private ReadOnlyTextBox textLabel = null;
        /// <summary>
        /// Config key holding the formula text; a non-empty value shows the panel with the Calc
        /// button.
        /// </summary>
        private static string FORMULA = "formula";
        private string formula = string.Empty;
        /// <summary>
        /// Set by every editor change and cleared whenever the editor gains or loses focus, so it
        /// records an edit made during the current focus.
        /// </summary>
        private bool changed = false;
        /// <summary>
        /// Standard .NET short-time pattern, used until the "timeformat" attribute replaces it.
        /// </summary>
        private string timeFormat = "t";
        /// <summary>
        /// DateTimeUtil.MIN_VALUE stands for "no value" here: SetValue clamps anything at or below
        /// it to it, and the editor shows it as blank.
        /// </summary>
        private DateTime currentValue = DateTimeUtil.MIN_VALUE;
        private System.ComponentModel.IContainer components = null;

        public TimeTypeRenderer()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        public override event EventHandler ValueChanged;

        /// <summary>
        /// Applies the config attributes in a fixed order: defaults are set before the
        /// EditValueChanged handler is attached, so pre-filling the current time fires no
        /// ValueChanged.
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
                return false;

            // Shows DateTimeUtil.MIN_VALUE as blank text, so the "no value" marker is never
            // displayed as a real time.
            this.timeEdit.CustomDisplayText += (sender, args) =>
                {
                    var value = args.Value;
                    if (value is DateTime dt && dt == DateTimeUtil.MIN_VALUE)
                    {
                        args.DisplayText = "";
                    }
                };

            // With no attributes the method stops here, so the EditValueChanged handler further
            // down is not attached.
            if (configAttributes == null)
                return true;            

            if (configAttributes.ContainsKey(NULLABLE))
                this.timeEdit.Properties.AllowNullInput = string.Compare(Convert.ToString(configAttributes[NULLABLE]), bool.TrueString, true) == 0 ? DevExpress.Utils.DefaultBoolean.True : DevExpress.Utils.DefaultBoolean.False;
            else
                this.timeEdit.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;

            if (configAttributes.ContainsKey(TIME_FORMAT))
            {
                this.timeFormat = configAttributes[TIME_FORMAT].ToString();
                this.timeEdit.Properties.Mask.EditMask = this.timeFormat;
            }

            // A case-insensitive "true" keeps the editor enabled but read-only, so its text stays
            // readable and focusable while no edit is possible.
            if (configAttributes.ContainsKey(READONLY) && string.Compare(configAttributes[READONLY] as string, bool.TrueString, true) == 0)
            {
                ValueControl.Enabled = true;
                this.timeEdit.Enabled = true;
                this.timeEdit.Properties.ReadOnly = true;
            }

            // A default of the current time is applied when empty input is not allowed or
            // "checked" is true; isSetDefault then lets the entity be updated below.
            var includeCurrentDate = configAttributes.ContainsKey(CHECKED) && string.Compare(Convert.ToString(configAttributes[CHECKED]), bool.TrueString, true) == 0;
            var isSetDefault = false;
            if (this.timeEdit.Properties.AllowNullInput == DevExpress.Utils.DefaultBoolean.False || includeCurrentDate)
            {
                this.Value = DateTime.Now;
                isSetDefault = true;
            }

            if (configAttributes.ContainsKey(FORMULA) && !string.IsNullOrEmpty(Convert.ToString(configAttributes[FORMULA])))
            {
                this.rightPanel.Visible = true;
                this.formula = Convert.ToString(configAttributes[FORMULA]);
            }
            else
            {
                this.rightPanel.Visible = false;
            }

            // Attached only after the default value is set, so the assignment above reaches
            // neither OnTimeEditChanged nor ValueChanged.
            this.timeEdit.EditValueChanged += new EventHandler(this.OnTimeEditChanged);

            if (isSetDefault && info != null && attributeModel != null)
            {
                IDataDrivenAttribute kkAttribute = EntityUtil.GetAttribute(attributeModel.Name, info);

                // The default is copied into the entity only when its attribute is null or holds a
                // DateTime at or below DateTimeUtil.MIN_VALUE, so existing values are kept.
                if (kkAttribute != null && (kkAttribute.Value == null || kkAttribute.Value is DateTime dt && dt.Ticks <= DateTimeUtil.MIN_VALUE.Ticks))
                {
                    kkAttribute.Value = this.Value;
                }
            }

            return true;
        }

        /// <summary>
        /// True only while the editor has focus and has changed since that focus began, because
        /// both focus events reset changed.
        /// </summary>
        public override bool HasUserFocus
        {
            get { return this.timeEdit.EditorContainsFocus && changed; }
        }

        public override bool DisplayOnly
        {
            get { return base.displayOnly; }
            set
            {
                base.displayOnly = value;
                this.timeEdit.Visible = !value;
                this.textLabel.Visible = value;
            }
        }

        /// <summary>
        /// The caller's notify flag is installed for the duration of the call and restored in
        /// finally, even on the early returns, so handlers fired by the editor see the caller's
        /// choice.
        /// </summary>
        public override void SetValue(object value, bool notifyChanges)
        {
            bool currentNotifying = notifyingChanges;
            notifyingChanges = notifyChanges;

            try
            {
                var tempDateTime = DateTimeUtil.MIN_VALUE;

                // Strings are parsed with DateTime.TryParse; unparsable strings and any type other
                // than string or DateTime leave the control unchanged.
                if (value is string)
                {
                    if (!DateTime.TryParse(value as string, out tempDateTime))
                        return;
                }
                else
                if (value is DateTime)
                    tempDateTime = (DateTime)value;
                else
                    return;

                // Anything at or below DateTimeUtil.MIN_VALUE becomes exactly MIN_VALUE; later
                // values take AsLocalDt when their Kind is Unspecified and ToLocalDt otherwise.
                if (tempDateTime <= DateTimeUtil.MIN_VALUE)
                {
                    tempDateTime = DateTimeUtil.MIN_VALUE;
                }
                else
                {
                    tempDateTime = (tempDateTime.Kind == DateTimeKind.Unspecified) ? tempDateTime.AsLocalDt() : tempDateTime.ToLocalDt();
                }

                // currentValue is assigned before EditValue; if the editor then raises
                // EditValueChanged, OnTimeEditChanged rewrites currentValue through its UTC
                // helpers.
                this.timeEdit.EditValue = currentValue = tempDateTime;
                this.textLabel.Text = this.timeEdit.Text;
            }
            finally
            {
                notifyingChanges = currentNotifying;
            }
        }

        public override object Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                SetValue(value, true);
            }
        }

        /// <summary>
        /// A non-DateTime value re-applies the current value through the setter instead of clearing
        /// it.
        /// </summary>
        public override object CopyValue
        {
            set
            {
                Value = value is DateTime ? value : Value;
            }
        }

        protected override Control getValueControl()
        {
            return panel;
        }

        /// <summary>
        /// The overlay copies the editor's location and size after the base layout has run, so both
        /// occupy the same place.
        /// </summary>
        public override void SetLocations(int width)
        {
            base.SetLocations(width);

            this.textLabel.Location = this.timeEdit.Location;
            this.textLabel.Size = this.timeEdit.Size;
        }

        /// <summary>
        /// Creates the display-only overlay inside fillPanel, wires both focus events to reset
        /// changed, and optionally caps the control's height when "cms.renderer.fix.height" is set.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.textLabel = new ReadOnlyTextBox();
            this.textLabel.Anchor = this.timeEdit.Anchor;
            this.textLabel.Location = this.timeEdit.Location;
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = this.timeEdit.Size;
            this.textLabel.TabIndex = this.timeEdit.TabIndex;
            this.textLabel.ReadOnly = true;
            this.textLabel.BorderStyle = BorderStyle.None;
            this.fillPanel.Controls.Add(this.textLabel);
            this.timeEdit.GotFocus += new EventHandler(this.OnFocusChanged);
            this.timeEdit.LostFocus += new EventHandler(this.OnFocusChanged);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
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
            this.ddLabel = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.rightPanel = new System.Windows.Forms.Panel();
            this.timeEdit = new DevExpress.XtraEditors.TimeEdit();
            this.calcButton = new System.Windows.Forms.Button();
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
            this.ddLabel.TextAlign = ContentAlignment.MiddleRight;
            //
            // dateEdit
            //
            this.timeEdit.Dock = DockStyle.Fill;
            this.timeEdit.Location = new Point(0, 0);
            this.timeEdit.Name = "dateEdit";
            this.timeEdit.Size = new System.Drawing.Size(344, 20);
            this.timeEdit.TabIndex = 1;
            this.timeEdit.Properties.NullText = string.Empty;
            this.timeEdit.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.timeEdit.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.DateTime;
            this.timeEdit.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.timeEdit.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.timeEdit.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.timeEdit.EditValue = null;
            //
            // calcButton
            // 
            this.calcButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.calcButton.Location = new System.Drawing.Point(2, 0);
            this.calcButton.Name = "calcButton";
            this.calcButton.Size = new System.Drawing.Size(48, 20);
            this.calcButton.TabIndex = 1;
            this.calcButton.Text = "Calc";
            this.calcButton.Click += new EventHandler(this.OnCalcClicked);
            //
            // fillPanel
            //
            this.fillPanel.Dock = DockStyle.Fill;
            this.fillPanel.Controls.Add(this.timeEdit);
            this.fillPanel.Size = new System.Drawing.Size(346, 28);
            //
            // rightPanel
            //
            this.rightPanel.Dock = DockStyle.Right;
            this.rightPanel.Size = new System.Drawing.Size(50, 28);
            this.rightPanel.Controls.Add(this.calcButton);
            //
            // panel
            //
            this.panel.Controls.Add(this.fillPanel);
            this.panel.Controls.Add(this.rightPanel);
            this.panel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.panel.Location = new System.Drawing.Point(93, 4);
            this.panel.Name = "dateEdit";
            this.panel.Size = new System.Drawing.Size(414, 24);
            this.panel.TabIndex = 1;
            //
            // TimeTypeRenderer
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.ddLabel);
            this.Name = "TimeTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Events
        /// <summary>
        /// Runs for user edits and for programmatic EditValue assignments once Initialise has
        /// attached it; it marks the control changed, stores the value, validates, and notifies
        /// only when notifying is on and the control is editable.
        /// </summary>
        protected virtual void OnTimeEditChanged(object sender, EventArgs e)
        {
            this.changed = true;

            if (sender is TimeEdit timeEdit)
            {
                DateTime tempDateTime = DateTimeUtil.MIN_VALUE;
                if (timeEdit.EditValue != null)
                {
                    tempDateTime = (DateTime)timeEdit.EditValue;
                    // A year at or below MIN_VALUE's with a time of day differing from MIN_VALUE's
                    // is treated as a bare time and moved onto today's date; for example 14:30:15
                    // becomes today at 14:30:15, with milliseconds dropped.
                    if (tempDateTime.Year <= DateTimeUtil.MIN_VALUE.Year && tempDateTime.TimeOfDay != DateTimeUtil.MIN_VALUE.TimeOfDay)
                    {
                        tempDateTime = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, tempDateTime.Hour, tempDateTime.Minute, tempDateTime.Second);
                        timeEdit.EditValue = currentValue = tempDateTime;
                    }
                }

                // Local values go through ToUtcDT and all other kinds through AsUtcDt; a null
                // editor value is stored as MIN_VALUE after the same step.
                this.currentValue = (tempDateTime.Kind == DateTimeKind.Local) ? tempDateTime.ToUtcDT() : tempDateTime.AsUtcDt();

                RunValidation();

                if (this.notifyingChanges && !this.DisplayOnly && ValueChanged != null)
                {
                    ValueChanged(this, e);
                }
            }
        }
        /// <summary>
        /// Resetting on both gain and loss restricts HasUserFocus to edits made since the latest
        /// focus change.
        /// </summary>
        void OnFocusChanged(object sender, System.EventArgs e)
        {
            this.changed = false;
        }
        /// <summary>
        /// The result goes through the Value setter, so it is clamped, shown and may raise
        /// ValueChanged like any other assignment.
        /// </summary>
        void OnCalcClicked(object sender, System.EventArgs e)
        {
            this.Value = Calculate(this.formula);
        }

        /// <summary>
        /// Builds a name-to-text map of every entity attribute, substitutes quoted names and time
        /// tokens into the formula, and evaluates it; any exception returns the current value
        /// unchanged.
        /// </summary>
        DateTime Calculate(string formula)
        {
            try
            {
                Dictionary<string, string> variablesMap = new Dictionary<string, string>();
                foreach (IDataDrivenAttribute attribute in info.Attributes)
                {
                    // Default text for attributes whose value cannot be used as a date or whole
                    // number: DateTimeUtil.MAX_VALUE as a short date.
                    string value = DateTimeUtil.MAX_VALUE.ToShortDateString();
                    if (attribute != null && attribute.Value != null)
                    {
                        if (attribute.Value is DateTime)
                        {
                            DateTime dt = Convert.ToDateTime(attribute.Value);
                            value = string.Format("\"{0}\"", dt.ToString());
                        }
                        else
                        {
                            value = CalculationEngine.Prepare(attribute.Value.ToString());
                            if (string.IsNullOrEmpty(value))
                            {
                                value = DateTimeUtil.MAX_VALUE.ToShortDateString();
                            }
                            else
                            {
                                // Prepared non-date text is kept only when every character is a
                                // digit; "42" stays, while "4.2" or "" fall back to the MAX_VALUE
                                // date.
                                foreach (char c in value)
                                {
                                    if (!char.IsNumber(c))
                                    {
                                        value = DateTimeUtil.MAX_VALUE.ToShortDateString();
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached only for a null attribute or value, where ToCalculationString
                        // returns a pair of empty quotes.
                        value = ToCalculationString(attribute);
                    }

                    if (attribute != null)
                    {
                        variablesMap[attribute.Model.Name] = value;
                        if (attribute.Model.Attributes.ContainsKey("role"))
                        {
                            // Each name in the semicolon-separated "role" attribute gets the same
                            // value, so the role list "a;b" adds keys a and b next to the model
                            // name.
                            List<string> shortRoles = new List<string>(attribute.Model.Attributes.GetString("role").Split(';'));
                            foreach (string shortRole in shortRoles)
                            {
                                variablesMap[shortRole] = value;
                            }
                        }
                    }
                    else
                    {
                        variablesMap[attribute.Model.Name] = value;
                    }
                }
                // Written after the attribute loop, so CurrentDate and Now always hold the local
                // time even if an attribute has the same name.
                Dictionary<string, DateTime> date = new Dictionary<string, DateTime>() {
                    { "CurrentDate", DateTimeUtil.CurrentLocalTime },
                    { "Now", DateTimeUtil.CurrentLocalTime }
                };
                foreach (string key in date.Keys)
                {
                    DateTime dt = date[key];
                    variablesMap[key] = string.Format("\"{0}\"", dt.ToString());
                }

                StringBuilder multiQuotationPattern = new StringBuilder();
                foreach (char quote in SpecialTagConstants.QUOTATIONS)
                {
                    multiQuotationPattern.Append(quote);
                }

                // The doubled braces survive the first Format as "{0}", which the second Format
                // fills with the key: a key wrapped in any quote character from
                // SpecialTagConstants.QUOTATIONS, matched case-insensitively, is replaced by its
                // mapped text.
                string keyPattern = string.Format("[{0}]{{0}}[{0}]", multiQuotationPattern.ToString());
                foreach (string key in variablesMap.Keys)
                {
                    formula = new Regex(string.Format(keyPattern, key), RegexOptions.IgnoreCase | RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, variablesMap[key]);
                }

                // Matches tokens of the form number, colon, unit letter; each is replaced by its
                // length in ticks.
                string timeFormulaPattern = @"([0-9])+:[s|m|h|d|M|y]";

                Dictionary<string, string> valueByTimesMap = new Dictionary<string, string>();
                List<string> distinctNumbers = new List<string>();
                // For example "2:h" gives 2 × 36,000,000,000 = 72,000,000,000 ticks; months count
                // as 31 days and years as 365, and an unrecognised letter gives "0".
                foreach (Match match in Regex.Matches(formula, timeFormulaPattern, RegexOptions.IgnoreCase | RegexOptions.Singleline))
                {
                    string[] expression = match.Value.Split(':');
                    long number = Convert.ToInt64(expression[0]);
                    string value = "0";
                    if (expression[1] == "s")
                    {
                        value = (new TimeSpan(0, 0, 1).Ticks * number).ToString();
                    }
                    else if (expression[1] == "m")
                    {
                        value = (new TimeSpan(0, 1, 0).Ticks * number).ToString();
                    }
                    else if (expression[1] == "h")
                    {
                        value = (new TimeSpan(1, 0, 0).Ticks * number).ToString();
                    }
                    else if (expression[1] == "d")
                    {
                        value = (new TimeSpan(1, 0, 0, 0).Ticks * number).ToString();
                    }
                    else if (expression[1] == "M")
                    {
                        value = (new TimeSpan(31, 0, 0, 0).Ticks * number).ToString();
                    }
                    else if (expression[1] == "y")
                    {
                        value = (new TimeSpan(365, 0, 0, 0).Ticks * number).ToString();
                    }
                    // The map is keyed by tick text and points back to the token that produced it,
                    // so the substitution loop can search for the token and write the ticks in its
                    // place.
                    valueByTimesMap[value] = match.Value;
                    distinctNumbers.Add(value);
                }

                // Longest tick strings are substituted first.
                distinctNumbers.Sort(new SortedByLengthComparer());
                foreach (string key in distinctNumbers)
                {
                    formula = new Regex(valueByTimesMap[key], RegexOptions.Singleline, CMSConfigurationSettings.RegexTimeout).Replace(formula, key);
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
        }

        /// <summary>
        /// Null attributes or values become two quotes; DateTimes use the control's "dateformat";
        /// numbers and bools are written unquoted via current-culture formatting; anything else is
        /// prepared and quoted.
        /// </summary>
        protected string ToCalculationString(Business.DataDriven.IDataDrivenAttribute ddAttribute)
        {
            if (ddAttribute == null || ddAttribute.Value == null)
            {
                return "\"\"";
            }
            else
            if (ddAttribute.Value is DateTime)
            {
                string dateFormat = ddAttribute.Model.UiControl != null
                                    && ddAttribute.Model.UiControl.Attributes != null
                                    && ddAttribute.Model.UiControl.Attributes.ContainsKey("dateformat")
                                    ? Convert.ToString(ddAttribute.Model.UiControl.Attributes["dateformat"])
                                    : string.Empty;
                return ToCalculationString((DateTime)ddAttribute.Value, dateFormat);
            }
            else
            if (ddAttribute.Value is double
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
        }

        /// <summary>
        /// Converts the date to a UTC-kind value first (ToUtcDT for Local, AsUtcDt for Unspecified,
        /// unchanged for Utc), then formats it and wraps it in double quotes.
        /// </summary>
        protected string ToCalculationString(DateTime dateTime, string customFormat)
        {
            string value = string.Empty;

            // Check Kind of DateTime
            DateTime dt = dateTime;
            if (DateTimeUtil.IsLocalKind(dateTime))
            {
                dt = DateTimeUtil.ToUtcDT(dateTime);
            }
            else if (!DateTimeUtil.IsUtcKind(dateTime))
            {
                dt = DateTimeUtil.AsUtcDt(dateTime);
            }

            if (!string.IsNullOrEmpty(customFormat))
            {
                value = string.Format("\"{0}\"", dt.ToString(customFormat));
            }
            else
            {
                value = string.Format("\"{0}\"", DateTimeUtil.ToString(dt, false));
            }

            // A value at exactly midnight always carries a time part: " 00:00:00" is inserted
            // before the closing quote unless it already ends with it, so quoted "X" becomes "X
            // 00:00:00" in quotes.
            if (dt == dt.Date && !value.EndsWith(" 00:00:00\""))
            {
                value = value.Insert(value.Length - 1, " 00:00:00");
            }
            return value;
        }
        #endregion
    }
}
