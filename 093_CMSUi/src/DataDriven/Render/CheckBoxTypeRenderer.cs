/*
 * Shows a boolean data field as a labelled DevExpress check edit. The constructor builds the label
 * and check edit. Initialise then applies an optional "readonly" attribute and hooks
 * CheckedChanged to OnValueChanging. Incoming values go through SetValue, which the Value and
 * CopyValue setters also use; it swaps the inherited notifyingChanges flag for the length of the
 * call so programmatic changes can stay silent. Each change of Checked stores currentValue, runs
 * validation, and raises ValueChanged only when notifying and not display-only. The Value getter
 * returns currentValue rather than reading the control.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using DevExpress.XtraEditors;

namespace CMS.Ui.DataDriven.Render
{
    public class CheckBoxTypeRenderer : ADefaultRenderer
    {
        private CheckEdit checkBox = null;
        private static string READ_ONLY_ATTR = "readonly";
        private static String ZERO_STRING = "0";
        private static String ONE_STRING = "1";
        /// <summary>
        /// Becomes true once Initialise has seen an explicit true or false "readonly" attribute,
        /// after which the DisplayOnly setter no longer changes Enabled, so the configured state
        /// wins.
        /// </summary>
        private bool readOnlySet = false;
        private System.ComponentModel.IContainer components = null;

        // Track the current value of the datafield, because the ValueChanged event
        // gets fired by the Validation stage (OnKillfocus is where the validation happens)
        // so we need to store the most recent value
        protected bool currentValue = false;

        /// <summary>
        /// Constructor and initialisation stuff for a check box
        /// </summary>
        public CheckBoxTypeRenderer()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Handlers, Initialisation and selection functions
        /// </summary>
        public override event EventHandler ValueChanged;

        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            // check for readonly
            string readonlyString = configAttributes[READ_ONLY_ATTR] as string;
            // Only a case-insensitive "true" or "false" counts: "TRUE" disables the box, while
            // "yes" or a missing attribute leaves readOnlySet false so DisplayOnly decides.
            if (!string.IsNullOrEmpty(readonlyString) && string.Compare(Boolean.TrueString, readonlyString, true) == 0)
            {
                this.checkBox.Enabled = false;
                readOnlySet = true;
            }
            else if (!string.IsNullOrEmpty(readonlyString) && string.Compare(Boolean.FalseString, readonlyString, true) == 0)
            {
                this.checkBox.Enabled = true;
                readOnlySet = true;
            }
            // The handler is attached only when base initialisation succeeded; after an early
            // false return, check changes do not update currentValue.
            this.checkBox.CheckedChanged += OnValueChanging;

            return true;
        }
        /// <summary>
        /// Field changed event
        /// </summary>
        private void OnValueChanging(object sender, EventArgs e)
        {
            // Stored before validation so that RunValidation and the Value getter both see the new
            // state.
            this.currentValue = this.checkBox.Checked;
            RunValidation();

            // if setting the value programmatically notifyingChanges will be set to false, i.e. don't send notifications
            if (notifyingChanges && !DisplayOnly && ValueChanged != null)
            {
                // notify a change, we can't use a bubbling event because this control is not inside the form panel
                ValueChanged(this, e);
            }
        }

        /// <summary>
        /// Methods for controlling interaction with the control
        /// </summary>
        public override bool DisplayOnly
        {
            get
            {
                return displayOnly;
            }
            set
            {
                if (!readOnlySet)
                {
                    this.checkBox.Enabled = !value;
                }
                displayOnly = value;
            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
            // Restored in the finally block so that a false notifyChanges silences only this call,
            // even if something throws.
            bool notifyingChangesCached = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;
            try
            {
                // A bool sets Checked, and currentValue then follows through OnValueChanging only
                // if the state actually changes; null, an empty string and other types leave
                // everything as it was.
                if (value is bool)
                {
                    checkBox.Checked = (bool)value;
                }
                else if ((value is string) && !string.IsNullOrEmpty((string)value))
                {
                    try
                    {
                        string valueString = value as string;
                        // "0" and "1" are mapped first, so "1" becomes "True" and parses to true;
                        // other text goes to Boolean.Parse, and a failure such as "yes" is logged
                        // and leaves the box unchanged.
                        if (valueString == ZERO_STRING)
                        {
                            valueString = Boolean.FalseString;
                        }
                        else if (valueString == ONE_STRING)
                        {
                            valueString = Boolean.TrueString;
                        }
                        checkBox.Checked = currentValue = Boolean.Parse(valueString);
                    }
                    catch (Exception)
                    {
                        Business.Util.CMSLogger.Logger.Warn("Datadriven CheckBoxRenderer failed to parse checkbox value - " + Convert.ToString(value));
                    }
                }
            }
            finally
            {
                this.notifyingChanges = notifyingChangesCached;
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

        public override object CopyValue
        {
            set
            {
                // Anything that is not a bool becomes false, so a copied string "1" unchecks the
                // box instead of being parsed.
                Value = (value is bool) ? value : false;
            }
        }

        /// <summary>
        /// Misc 
        /// </summary>
        protected override Control getValueControl()
        {
            return checkBox;
        }

        /// <summary>
        /// When the config flag is set, the height is capped at the designer height so the renderer
        /// cannot grow taller.
        /// </summary>
        private void CustomInitializeComponent()
        {
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new System.Drawing.Size(MAX_WIDTH, this.Height);
            }
        }

        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.ddLabel = new System.Windows.Forms.Label();
            this.checkBox = new DevExpress.XtraEditors.CheckEdit();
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
            this.checkBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this.checkBox.Location = new System.Drawing.Point(93, 8);
            this.checkBox.Name = "checkBox";
            this.checkBox.Size = new System.Drawing.Size(10, 17);
            this.checkBox.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.checkBox.Properties.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.checkBox.TabIndex = 1;
            this.checkBox.Text = string.Empty;
            // 
            // CheckBoxTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "CheckBoxTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
