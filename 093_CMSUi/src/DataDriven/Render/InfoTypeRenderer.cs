/*
 * Shows a reference to one entity of a configured model as its name in a read-only text box, with
 * two buttons beside it whose captions switch between "Select"/"Import" and "Clear"/"Open"
 * depending on whether a value is held. Initialise reads the "model" key, which SetValue later
 * uses to turn an int ID into a descriptor and OnOpenClicked uses to load the full entity, so the
 * model must be configured before int values arrive. SetValue keeps the descriptor in infoDes and
 * Value reports it as an ID, with -1 for none. ToDisplayValue resolves the same name without a
 * live control, taking the model from the attribute's UI control configuration.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using DevExpress.XtraEditors;


namespace CMS.Ui.DataDriven.Render
{
    /// <summary>
    /// Provides a basic renderer for a text box showing the name of a referenced entity, with buttons
    /// to select and to open the entity
    /// </summary>
    public class InfoTypeRenderer : ADefaultRenderer, IRendererEx
    {
        #region Components
        /// <summary>
        /// Model name for every ID lookup; stays empty unless Initialise finds a "model" key.
        /// </summary>
        private string model = string.Empty;
        private Panel panel;
        private Panel textPanel;
        private Panel buttonPanel;
        private Button selectButton;
        private Button openButton;
        private TextEdit textBox;
        #endregion

        /// <summary>
        /// Currently referenced entity as a lightweight descriptor; null means no value, and Value
        /// then reports -1.
        /// </summary>
        private IDDInfoDescriptor infoDes = null;

        #region Constructors and Initialisation
        /// <summary>
        /// Constructor
        /// </summary>
        public InfoTypeRenderer() : base()
        {
            InitializeComponent();
            // Must follow InitializeComponent because it reads openButton and Value; infoDes is
            // still null here, so Value is -1 and the caption becomes "Import".
            CustomInitializeComponent();
        }
        #endregion

        #region Event Handling
        public override event EventHandler ValueChanged;
        #endregion Event Handling

        #region Inherited Functionality
        public override bool HasUserFocus
        {
            get { return this.textBox.EditorContainsFocus; }
        }

        /// <summary>
        /// Property which gets/sets whether the control is in 'displayonly' mode
        /// </summary>
        public override bool DisplayOnly
        {
            get { return displayOnly; }
            set
            {
                displayOnly = value;
                // Only the select button is disabled; the open button stays enabled, but
                // OnOpenClicked returns early in display-only mode.
                this.selectButton.Enabled = !value;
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
            // A descriptor is taken as is; an int is treated as a primary key of the configured
            // model, so 42 becomes the descriptor of entity 42; any other type, or an ID that is
            // not found, leaves descriptor null.
            IDDInfoDescriptor descriptor = value as IDDInfoDescriptor;
            if (descriptor == null && value is int)
            {
                descriptor = EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(model, (int)value);
            }

            // No descriptor clears the stored value, text and captions, and returns without
            // validating or raising ValueChanged.
            if (descriptor == null)
            {
                infoDes = null;
                this.selectButton.Text = "Select";
                this.openButton.Text = "Import";
                this.textBox.Text = string.Empty;
                return;
            }

            this.infoDes = descriptor;
            this.textBox.Text = this.infoDes.Name;
            this.selectButton.Text = "Clear";
            this.openButton.Text = "Open";
            // Validation runs only once a real descriptor is stored, and before listeners are
            // notified.
            RunValidation();

            // No event is raised for programmatic loads (notifyChanges false) or in display-only
            // mode.
            if (notifyChanges && !DisplayOnly && ValueChanged != null)
            {
                ValueChanged(this, new EventArgs());
            }
        }

        /// <summary>
        /// Property which returns the value
        /// </summary>
        public override object Value
        {
            // Both a missing descriptor and one whose ID is -1 give -1, so callers always receive
            // an int.
            get { return infoDes == null || infoDes.ID == -1 ? -1 : infoDes.ID; }
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Property which returns the value
        /// </summary>
        public override object CopyValue
        {
            // Routed through Value, so a copied value validates and raises ValueChanged like a
            // user change.
            set { this.Value = value; }
        }

        /// <summary>
        /// Initialises the selection form for non-interface related usage.
        /// </summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
            {
                return false;
            }

            if (configAttributes.ContainsKey("model"))
            {
                this.model = configAttributes["model"].ToString();
            }

            return true;
        }

        /// <summary>
        /// Returns the UI control which presents and gets the value.
        /// </summary>
        /// <returns></returns>
        protected override Control getValueControl()
        {
            return panel;
        }
        #endregion


        #region Private methods
        /// <summary>
        /// Handles the select button click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnSelectClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the referenced entity
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnOpenClicked(object sender, EventArgs e)
        {
            if (displayOnly)
            {
                return;
            }

            // There is nothing to open when no entity is held or its ID is InfoBase.INVALID_ID.
            if (infoDes == null || infoDes.ID == InfoBase.INVALID_ID)
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                // infoDes only holds a descriptor, so the full entity is loaded by ID from the
                // configured model before opening.
                DataDrivenUiUtil.OpenInfo(EntityUtil.Instance.Session.FindByPrimaryKey(this.model, infoDes.ID), string.Empty);
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed so the renderer stays usable; the wait cursor
                // is reset here.
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Restricts the height of the renderer when configured to do so and sets the
        /// open button text according to the current value.
        /// </summary>
        private void CustomInitializeComponent()
        {
            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }

            this.openButton.Text = Convert.ToInt32(this.Value) == -1 ? "Import" : "Open";
        }

        /// <summary>
        /// Determines the value of the text box
        /// </summary>
        /// <param name="attribute">The attribute</param>
        /// <param name="info">The info owning the attribute</param>
        /// <returns>The value</returns>
        public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info)
        {
            // Descriptors supply their name directly; an int is resolved through the "model"
            // attribute of the attribute's UI control; anything else, including null, displays as
            // empty.
            if (attribute.Value is IDDInfoDescriptor)
            {
                return (attribute.Value as IDDInfoDescriptor).Name;
            }
            else if (attribute.Value is int && attribute.Model.UiControl != null && attribute.Model.UiControl.Attributes.ContainsKey("model"))
            {
                IDDInfoDescriptor resultDescriptor = EntityUtil.Instance.Session.FindDescriptorByPrimaryKey(attribute.Model.UiControl.Attributes["model"].ToString(), (int)attribute.Value);
                // An ID that matches no entity displays as an empty string.
                return resultDescriptor == null ? string.Empty : resultDescriptor.Name;
            }
            else
            {
                return string.Empty;
            }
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
            // The designer container is only disposed on an explicit Dispose, not from a
            // finalizer; the base class handles the rest.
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
            this.ddLabel = new System.Windows.Forms.Label();
            this.selectButton = new System.Windows.Forms.Button();
            this.openButton = new System.Windows.Forms.Button();
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.textPanel = new System.Windows.Forms.Panel();
            this.panel = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // label
            // 
            this.ddLabel.AutoSize = true;
            this.ddLabel.Anchor = (System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top |
                                                                            System.Windows.Forms.AnchorStyles.Bottom) |
                                                                        System.Windows.Forms.AnchorStyles.Left) |
                                                                        System.Windows.Forms.AnchorStyles.Right));
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // textPanel
            // 
            this.textPanel.Dock = DockStyle.Fill;
            this.textPanel.Controls.Add(textBox);
            this.textPanel.Size = new System.Drawing.Size(302, 20);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new Size(this.textPanel.Width - 5, this.textBox.Height);
            this.textBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.textBox.TabStop = true;
            this.textBox.EditValue = string.Empty;
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textBox.Properties.ReadOnly = true;
            this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            this.textBox.BackColor = Color.White;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Dock = DockStyle.Right;
            this.buttonPanel.Size = new System.Drawing.Size(112, 20);
            this.buttonPanel.Controls.Add(openButton);
            this.buttonPanel.Controls.Add(selectButton);
            // 
            // openButton
            // 
            this.openButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.openButton.Location = new System.Drawing.Point(5, 0);
            this.openButton.Name = "openButton";
            this.openButton.Size = new System.Drawing.Size(51, 21);
            this.openButton.TabIndex = 1;
            this.openButton.Text = "Import";
            this.openButton.UseVisualStyleBackColor = true;
            this.openButton.Click += new System.EventHandler(this.OnOpenClicked);
            // 
            // selectButton
            // 
            this.selectButton.Anchor = (System.Windows.Forms.AnchorStyles)(System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right);
            this.selectButton.Location = new System.Drawing.Point(61, 0);
            this.selectButton.Name = "selectButton";
            this.selectButton.Size = new System.Drawing.Size(51, 21);
            this.selectButton.TabIndex = 1;
            this.selectButton.Text = "Select";
            this.selectButton.Enabled = false;
            this.selectButton.UseVisualStyleBackColor = true;
            this.selectButton.Click += new System.EventHandler(this.OnSelectClicked);
            // 
            // panel
            // 
            this.panel = new System.Windows.Forms.Panel();
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(93, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(414, 20);
            this.panel.Controls.Add(this.textPanel);
            this.panel.Controls.Add(this.buttonPanel);
            // 
            // InfoTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ddLabel);
            this.Controls.Add(this.panel);
            this.Name = "InfoTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Component Designer generated code
    }
}
