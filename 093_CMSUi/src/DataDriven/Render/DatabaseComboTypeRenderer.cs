using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Config;
using CMS.Ui.DataDriven;
using CMS.Ui.DataDriven.Forms;
using DevExpress.XtraEditors.Controls;

namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Provides a basic renderer of a combo box filled with the unique values stored in the database
    /// </summary>
    public class DatabaseComboTypeRenderer : ADefaultRenderer
    {
        protected bool _loaded = false;
        protected string currentValue = string.Empty;

        #region Private members and constants
        private System.Windows.Forms.ComboBox comboBox;
        private ReadOnlyTextBox textLabel = null;
        private Hashtable configAttributes = null;
        public const string DROPDOWN_STYLE = "dropdownstyle";
        #endregion

        #region Constructors and Initialisation
        /// <summary>
        /// Constructor
        /// </summary>
        public DatabaseComboTypeRenderer() : base() 
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// Initialises the renderer
        /// </summary>
        /// <param name="configAttributes">The configuration attributes</param>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            this.configAttributes = configAttributes;

            // The setting must name a ComboBoxStyle member exactly, for example "DropDown". Any
            // other value throws from Enum.Parse, with case counted.
            if (this.configAttributes.ContainsKey(DROPDOWN_STYLE) && !String.IsNullOrEmpty(this.configAttributes[DROPDOWN_STYLE] as string))
            {
                comboBox.DropDownStyle = (ComboBoxStyle) Enum.Parse(typeof(ComboBoxStyle), this.configAttributes[DROPDOWN_STYLE] as string);
            }

            // When the context is reporting, values are loaded here straight away from the report
            // model. Otherwise they are loaded later, the first time the field becomes editable
            // (see DisplayOnly).
            if (configAttributes.ContainsKey("LOADCONTEXT") && string.Compare(configAttributes["LOADCONTEXT"] as string, "REPORTING", true) == 0)
            {
                IDataDrivenModel model = configAttributes["REPORTMODEL"] as IDataDrivenModel;
                IDataDrivenAttribute attribute = configAttributes["REPORTATTRIBUTE"] as IDataDrivenAttribute;

                if (model != null && attribute != null)
                {
                    List<string> allValues = DDCaseMgmtSession.Session.GetUniqueValues(model, attribute.Model.Name);
                    this.comboBox.Items.AddRange(allValues.ToArray());
                    this._loaded = true;
                }
            }

            // Event wiring is done here to improve performance for the rule engines
            if (comboBox.DropDownStyle == ComboBoxStyle.DropDownList)
            {
                this.comboBox.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
            }
            else
            {
                this.comboBox.SelectedIndexChanged += new EventHandler(this.OnSelectedIndexChanged);
                this.comboBox.TextChanged += new EventHandler(this.OnSelectedIndexChanged);
            }

            return true;
        }
        #endregion

        #region Event Handling
        /// <summary>
        /// Event occurs when the value changes
        /// </summary>
        public override event EventHandler ValueChanged;
        #endregion Event Handling

        #region Inherited Functionality
        /// <summary>
        /// Property which gets/sets whether the control is in 'displayonly' mode
        /// </summary>
        public override bool DisplayOnly
        {
            get { return displayOnly; }
            set
            {
                displayOnly = value;
                this.comboBox.Visible = !value;
                this.textLabel.Visible = value;
                // The database query runs at most once, guarded by _loaded, and only when the
                // field is first made editable. A field that stays display-only never queries.
                if (!value && !_loaded)
                {
                    List<string> allValues = DDCaseMgmtSession.Session.GetUniqueValues(info.Model, attributeModel.Name);
                    this.comboBox.Items.AddRange(allValues.ToArray());
                    this._loaded = true;
                }
            }
        }

        /// <summary>
        /// Method to populate the field with data, controlling whether or not to do the usual
        /// change-event updates
        /// </summary>
        /// <param name="value">The value</param>
        /// <param name="notifyChanges">Whether or not to do the usual change-event update</param>
        public override void SetValue(object value, bool notifyChanges)
        {
            if (value is int)
            {
                int index = (int)value;
                // An int is treated as an index into the list. An out-of-range int stays an int
                // and is then ignored by the string check below.
                if (index >= 0 && index < this.comboBox.Items.Count)
                {
                    value = this.comboBox.Items[index];
                }
            }

            if (!(value is string))
            {
                return;
            }

            // If the data comes from a foreign key and a custom list of valid values, the data will not be in the comboBox items list
            if (!this.comboBox.Items.Contains(value))
            {
                // Values not in the list are appended so they can be selected. Repeated calls
                // therefore grow the list with each new distinct value.
                this.comboBox.Items.Add(value);
            }

            this.textLabel.Text = (value as string);

            bool oldNotify = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;
            // Selecting the item raises SelectedIndexChanged under the caller's notify setting.
            // That handler then overwrites currentValue with comboBox.Text.
            this.comboBox.SelectedItem = this.currentValue = (value as string); 
            this.notifyingChanges = oldNotify;
        }

        /// <summary>
        /// Property which returns the value
        /// </summary>
        public override object Value
        {
            get { return this.currentValue; }
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Property which returns the value
        /// </summary>
        public override object CopyValue
        {
            set 
            { 
                // Non-string values become an empty string, which SetValue then adds as a list
                // item and selects.
                this.Value = (!(value is string) ? string.Empty : value);
            }
        }
        #endregion


        #region Control functionality
        /// <summary>
        /// Returns the UI control which presents and gets the value.
        /// </summary>
        /// <returns></returns>
        protected override Control getValueControl()
        {
            return comboBox;
        }

        /// <summary>
        /// Updates the current value depending upon the selected value
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // comboBox.Text is read rather than SelectedItem, so text typed in editable styles is
            // kept as the value.
            this.currentValue = comboBox.Text;

            RunValidation();

            // Don't raise the event if the form is working it up or if the value is being updated programmatically
            if (notifyingChanges && !DisplayOnly && ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        /// <summary>
        /// Initialises the control components, primarily to add the read-only text label
        /// shown in display only mode
        /// </summary>
        private void CustomInitializeComponent()
        {
            textLabel = new ReadOnlyTextBox();
            this.textLabel.Anchor = this.comboBox.Anchor;
            this.textLabel.Location = this.comboBox.Location;
            this.textLabel.Name = "textLabel";
            this.textLabel.Size = this.comboBox.Size;
            this.textLabel.TabIndex = this.comboBox.TabIndex;
            this.textLabel.Multiline = true;
            this.textLabel.BackColor = Color.White;


            this.Controls.Add(textLabel);
            

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        public override void SetLocations(int width)
        {
            base.SetLocations(width);

            // The textbox location is set here because the comboBox location has been set at this point
            this.textLabel.Location = getValueControl().Location;
            this.textLabel.Size = getValueControl().Size;
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox = new System.Windows.Forms.ComboBox();
            this.ddLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBox.Location = new System.Drawing.Point(93, 3);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(180, 21);
            this.comboBox.TabIndex = 0;
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 7);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 2;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ComboTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "ComboTypeRenderer";
            this.Size = new System.Drawing.Size(276, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion Component Designer generated code
    }
}
