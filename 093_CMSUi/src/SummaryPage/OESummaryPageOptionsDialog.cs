using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Ui.Controls.Dialog;
using CMS.Ui.Forms.Properties;
using CMS.Ui.Preference;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace CMS.Ui.SummaryPage
{
    /// <summary>
    /// Personalized dialog for System.Windows.Forms.  Has a client area
    /// for putting content and contains a button area.
    /// </summary>
    public class OESummaryPageOptionsDialog : Form
    {
        #region Members
        /// <summary>
        /// Singleton instance
        /// </summary>
        private static OESummaryPageOptionsDialog _instance = null;

        /// <summary>
        /// Controls the area for the close, ok etc buttons
        /// </summary>
        private CMSButtonControl buttonsControl;

        /// <summary>
        /// Panel holding the title label; its height is where the first header is placed.
        /// </summary>
        private Panel pnlTitle;

        /// <summary>
        /// A count of the total components being displayed on this form. This 
        /// is used to calculate the display area allocated to each component's
        /// UI
        /// </summary>
        private int _componentCount = 0;

        /// <summary>
        /// Used to keep track of the y axis offset of the next control to be located
        /// on the form
        /// </summary>
        private int _yAxisUsed = 0;

        /// <summary>
        /// The x axis padding to be applied against each header
        /// </summary>
        private int _headerXPadding = 20;

        /// <summary>
        /// The x axis padding to be applied against each component
        /// </summary>
        private int _componentXPadding = 20;

        /// <summary>
        /// The count of headers that are used in this form's display
        /// This is used to recalculate the display width of the headers
        /// and components when the form is resized
        /// </summary>
        private List<Label> _nameHeaders = new List<Label>();

        /// <summary>
        /// The count of checkboxes that are used in this form's display
        /// This is used to recalculate the display width of the checkboxes
        /// when the form is resized
        /// </summary>
        private List<CheckBox> _displayCheckBoxes = new List<CheckBox>();

        /// <summary>
        /// The preference key prefix for the display state of each component
        /// </summary>
        public static readonly string DISPLAY_PREFERENCE_KEY = "oe.ui.summarypage.options.display.";

        /// <summary>
        /// Title label inside pnlTitle; its text is set from the domain name when the form is
        /// built.
        /// </summary>
        private Label lblTitle;

        /// <summary>
        /// The list of option components for the components
        /// contributions to the summary page
        /// </summary>
        private List<ISummaryPageOptionsComponent> _optionsComponents = null;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Indicates that a component has been added to the form
        /// </summary>
        [field: NonSerialized]
        public event ComponentAddedEventHandler ComponentAdded;

        /// <summary>
        /// Indicates that a component has been removed from the form
        /// </summary>
        [field: NonSerialized]
        public event ComponentRemovedEventHandler ComponentRemoved;

        #endregion

        #region Properties
        /// <summary>
        /// Accessor to dialog singleton
        /// </summary>
        public static OESummaryPageOptionsDialog Instance
        {
            get
            {
                // The instance is created lazily and kept after Close, so later calls return the
                // same form with the controls and checkbox states it was built with.
                if (_instance == null)
                {
                    _instance = new OESummaryPageOptionsDialog();
                }
                return _instance;
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
        private OESummaryPageOptionsDialog()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // Must run after InitializeComponent, because it reads pnlTitle.Height and lays
            // headers out using the designer width of the form.
            CustomInitializeComponent();

            // allocate our size now that we have calculated the height of our contributions
            // we also add 100 to add a bottom padding.
            this.Size = new Size(600, this._yAxisUsed + 100);
        }

        /// <summary>
        /// Custom load components initializing
        /// </summary>
        private void CustomInitializeComponent()
        {
            SetUpFormDefaults();

            // set up our Y axis with our title height
            _yAxisUsed = pnlTitle.Height;

            // set up our Save button
            SetUpSaveAndCloseButtons();

            // add our contributions
            AddContributingComponents();
        }

        /// <summary>
        /// Used to set up the save and close buttons
        /// </summary>
        private void SetUpSaveAndCloseButtons()
        {
            // set up save button
            buttonsControl.SetButton2("Save");
            // Button2 saves the choices, then closes the dialog.
            buttonsControl.SetButton2ClickHandler(new EventHandler(OnSaveClick));

            // set up the close button
            buttonsControl.SetButton3("Close");
            // Button3 closes the dialog without saving anything.
            buttonsControl.SetButton3ClickHandler(new EventHandler(OnCloseClick));
        }

        /// <summary>
        /// Used to set up form defaults
        /// </summary>
        private void SetUpFormDefaults()
        {
            // The window caption and the title label show the same text.
            this.Text = DomainManager.Instance.Domain + " Summary Page - Options";

            // set up lbl title
            this.lblTitle.Text = DomainManager.Instance.Domain + " Summary Page - Options";
            // Only the title label gets this larger bold font; the rest of the form keeps the
            // designer font.
            lblTitle.Font = new Font("Sans Serif", 12, FontStyle.Bold);

            // set up pnlTitle
            pnlTitle.BackColor = Color.FromArgb(173, 216, 230);
        }

        /// <summary>
        /// Used to add each contributing component to the form's display
        /// </summary>
        private void AddContributingComponents()
        {
            // use our controller for summary page
            this._optionsComponents = OESummaryPageController.Instance.GetContributingOptionsComponents();

            // we need to know how many contributing component to be displayed
            // so we can correctly calculate the display height
            this._componentCount = this._optionsComponents.Count;

            // load our display first
            CreateDisplayControl();

            // create our headers and add contributions
            foreach (ISummaryPageOptionsComponent component in this._optionsComponents)
            {
                // Each component is handled separately, so one that throws is logged and skipped
                // while the rest are still added.
                try
                {
                    // The header takes its place before the container is positioned, so the
                    // container sits just below its header.
                    CreateComponentHeader(component.ComponentName);

                    // locate 
                    component.ComponentContainer.Location = GetDisplayPointForComponent();

                    // allocate our size
                    component.ComponentContainer.Size = new Size(
                        GetDisplayWidthForComponent(),
                        component.ComponentContainer.Height);

                    // Advancing _yAxisUsed here makes the next header start below this component;
                    // the constructor later uses the final value to size the form.
                    this._yAxisUsed += component.ComponentContainer.Height;

                    // add our component
                    this.Controls.Add(component.ComponentContainer);
                }
                catch (Exception ex)
                {
                    // A header may already have been added for a component that failed part-way
                    // through.
                    CMSLogger.Logger.Error("Failed to add ISummaryPageOptionsComponent", ex);
                }
            }
        }

        /// <summary>
        /// Used to create the header and checkbox for individual components
        /// to set display option
        /// </summary>
        private void CreateDisplayControl()
        {
            // create header
            CreateComponentHeader("Display");

            // create container
            UserControl displayControl = new UserControl();
            // Height starts at zero and grows by each checkbox's height, so with no contributing
            // components the panel takes no vertical space.
            displayControl.Height = 0;
            // Running top offset inside displayControl, not on the form.
            int yPos = 0;

            // read which components to display from preference
            Dictionary<string, object> preferences
                = PreferenceController.Instance.ReadPreferences(DISPLAY_PREFERENCE_KEY);

            // create checkboxes
            foreach (ISummaryPageComponent component in OESummaryPageController.Instance.GetContributingCommponents())
            {
                CheckBox checkBox = new CheckBox();
                // A component with no stored preference defaults to checked, so newly contributed
                // sections show until the user turns them off.
                checkBox.Checked = PreferenceController.GetBooleanValue(
                    preferences, DISPLAY_PREFERENCE_KEY + component.GetType().FullName, true);
                checkBox.Text = component.ComponentName;
                // Bounds.X is read before the panel has been located, so it is 0 at this point.
                checkBox.Location = new Point(displayControl.Bounds.X, yPos);
                yPos = yPos + checkBox.Height;
                displayControl.Controls.Add(checkBox);
                displayControl.Height = displayControl.Height + checkBox.Height;
                // The Tag holds the component type; OnSaveClick uses it to build the preference
                // key and to raise the added and removed events.
                checkBox.Tag = component.GetType();
                _displayCheckBoxes.Add(checkBox);
            }
            // locate 
            displayControl.Location = GetDisplayPointForComponent();

            // allocate our size
            displayControl.Size = new Size(
                GetDisplayWidthForComponent(),
                displayControl.Height);

            // Reserves the display panel's height so the first contributed component's header is
            // placed beneath it.
            this._yAxisUsed += displayControl.Height;

            // add our component
            this.Controls.Add(displayControl);
        }


        /// <summary>
        /// Creates headers for the form
        /// </summary>
        /// <param name="componentName"></param>
        private void CreateComponentHeader(string componentName)
        {
            // Each header is one label-height tall and advances _yAxisUsed by that amount.
            Label headerLabel = new Label();
            headerLabel.TextAlign = ContentAlignment.MiddleLeft;
            headerLabel.BackColor = Color.FromKnownColor(KnownColor.ControlLight);
            headerLabel.Text = componentName;
            // The width is the whole form width; OnResize sets it again because the header starts
            // at an x offset of 20.
            headerLabel.Width = this.Width;
            headerLabel.Location = new Point(this._headerXPadding, this._yAxisUsed);
            this._yAxisUsed = this._yAxisUsed + headerLabel.Height;
            this.Controls.Add(headerLabel);

            // used for when the form is resized
            this._nameHeaders.Add(headerLabel);
        }

        /// <summary>
        /// Used to simplify the calling in code
        /// </summary>
        private Point GetDisplayPointForComponent()
        {
            // The x offset is the fixed padding; the y offset is the current layout cursor.
            return new Point(this._componentXPadding, this._yAxisUsed);
        }

        /// <summary>
        /// Used to simplify the calling methods
        /// </summary>
        private int GetDisplayWidthForComponent()
        {
            // Components are given the whole form width, the same as the headers.
            return this.Width;
        }

        /// <summary>
        /// Used to simplify the calling in code
        /// </summary>
        private int GetDisplayHeightForComponent()
        {
            // With no components this returns the full height instead of dividing by zero.
            if (this._componentCount == 0)
            {
                return this.Height;
            }

            // Example: a form height of 400 and 4 components gives 100 each.
            return this.Height / this._componentCount;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Event handler for save button click
        /// </summary>
        private void OnSaveClick(object sender, EventArgs e)
        {
            // Keys are compared case-insensitively, so a second key that differs from an existing
            // one only in case throws on Add.
            Dictionary<string, object> displayPreferences = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (CheckBox checkBox in _displayCheckBoxes)
            {
                displayPreferences.Add(DISPLAY_PREFERENCE_KEY + (checkBox.Tag as System.Type).FullName, checkBox.Checked);
                // Save is called on each pass with the dictionary built so far, so earlier entries
                // are written again every time.
                PreferenceController.Instance.SavePreferences(displayPreferences);
            }

            // save preferences for first load
            foreach (ISummaryPageOptionsComponent component in _optionsComponents)
            {
                if (component != null)
                {
                    component.SavePreferences(string.Empty);
                }
            }

            // Add throws if two checkboxes hold the same type.
            Dictionary<Type, bool> compentsActiveState = new Dictionary<Type, bool>();
            foreach (CheckBox checkBox in _displayCheckBoxes)
            {
                compentsActiveState.Add(checkBox.Tag as System.Type, checkBox.Checked);
                if (checkBox.Checked)
                {
                    // Invoke is called directly, so it throws when no handler has subscribed to
                    // ComponentAdded.
                    ComponentAdded.Invoke(checkBox.Tag as System.Type);
                }
                else
                {
                    // Invoke is called directly, so it throws when no handler has subscribed to
                    // ComponentRemoved.
                    ComponentRemoved.Invoke(checkBox.Tag as System.Type);
                }
            }

            // call update component for each existing section
            foreach (ISummaryPageComponent component in OESummaryPageController.Instance.SummaryPage
                .ContributingComponents.Keys)
            {
                // update each component
                ThreadPool.QueueUserWorkItem(new WaitCallback(component.UpdateComponent));
            }

            // Each queued UpdateComponent runs on a thread-pool thread and may still be running
            // after the dialog closes.
            this.Close();
        }

        /// <summary>
        /// Event handler for close button click
        /// </summary>
        private void OnCloseClick(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Method to ensure that when the form is resized, so to will the
        /// display area for each component in the form
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            // Exceptions are logged rather than rethrown so that a resize never breaks the form.
            try
            {
                base.OnResize(e);

                // OnResize can fire from InitializeComponent before these fields are set;
                // _optionsComponents stays null until AddContributingComponents runs.
                if (_nameHeaders == null || _optionsComponents == null)
                {
                    // simply return as the above is not loaded yet
                    return;
                }

                // Keeps headers stretched to the new form width.
                foreach (Label label in this._nameHeaders)
                {
                    label.Width = this.Width;
                }

                // The display checkbox panel is not in this list, so only the contributed
                // components are widened.
                foreach (ISummaryPageOptionsComponent component in this._optionsComponents)
                {
                    component.ComponentContainer.Width = this.Width;
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion

        #region Misc

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OESummaryPageOptionsDialog));
            this.buttonsControl = new CMS.Ui.Controls.Dialog.CMSButtonControl();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlTitle.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonsControl
            // 
            this.buttonsControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonsControl.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.buttonsControl.Location = new System.Drawing.Point(0, 218);
            this.buttonsControl.Margin = new System.Windows.Forms.Padding(0);
            this.buttonsControl.Name = "buttonsControl";
            this.buttonsControl.Size = new System.Drawing.Size(284, 48);
            this.buttonsControl.TabIndex = 0;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(284, 62);
            this.pnlTitle.TabIndex = 1;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(23, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(35, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "label1";
            // 
            // OESummaryPageOptionsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 264);
            this.Controls.Add(this.pnlTitle);
            this.Controls.Add(this.buttonsControl);
            this.Icon = global::CMS.Ui.Forms.Properties.Resources.App;
            this.Name = "OESummaryPageOptionsDialog";
            this.Text = "OESummaryPageOptionsDialog";
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
