/*
 * Abstract user control that lays out a search strip: a text box, a Search button, an
 * items-per-page combo and its label, docked at the bottom above an empty fill panel. Derived
 * classes must call Initialize themselves, because nothing here does; until they do, every control
 * field is null. Derived classes also supply the model, the Search event and the preference save
 * and load logic. ItemsPerPage does not keep its own state; it reads and writes the configuration
 * key "cms.datadriven.page.size".
 */
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.Forms.Document;
using CMS.Ui.Preference;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraGrid.Views.Layout;

namespace CMS.Ui.Forms.Search
{
    /// <summary>
    /// Data Driven Grid View Search User Control
    /// </summary>
    public abstract class GridViewSearchControl : UserControl, IPreference
    {
        #region Members

        /// <summary>
        /// These controls are created only by Initialize; tileControl and model are never assigned
        /// here.
        /// </summary>
        protected Panel bottomPanel = null;
        protected Button searchButton = null;
        protected Panel fillPanel = null;
        protected TileControl tileControl = null;
        protected IDataDrivenModel model = null;
        /// <summary>
        /// Backing store for Preferences; this class neither fills it nor reads it.
        /// </summary>
        protected Dictionary<string, object> preferences = null;
        /// <summary>
        /// The field is static and not readonly, so assigning it changes the value for every
        /// instance.
        /// </summary>
        protected static string PREFERENCE_CONTROL = "oe.ui.usercontrol.";
        protected DevExpress.XtraEditors.ComboBoxEdit ippComboBox;
        protected System.Windows.Forms.Label ippLabel;
        protected System.Windows.Forms.TextBox searchTextBox;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the preferences.
        /// </summary>
        /// <value>
        /// The preferences.
        /// </value>
        public Dictionary<string, object> Preferences
        {
            get
            {
                return this.preferences;
            }
            set
            {
                this.preferences = value;
            }
        }

        /// <summary>
        /// Gets or sets the number of items per page.
        /// </summary>
        /// <value>
        /// The number of items per page.
        /// </value>
        public int ItemsPerPage 
        {
            get
            {
                // Read from configuration on every get, with 25 as the fallback. A value set
                // through the setter is therefore seen by the next get.
                int ippv = CMS.Config.CMSConfigurationSettings.GetConfigInt("cms.datadriven.page.size", 25); //get from the configuration

                return ippv;
            }
            set
            {
                int ippv = value;
                // Stored as text in AppSettings; the getter parses it back through GetConfigInt,
                // so 50 round-trips as "50".
                CMS.Config.CMSConfigurationSettings.AppSettings["cms.datadriven.page.size"] = ippv.ToString(); //set it in the configuration
            }
        }

        /// <summary>
        /// Lets outside code read the typed query. It returns null if Initialize has not run.
        /// </summary>
        public TextBox SearchTextBox
        {
            get
            {
                return this.searchTextBox;
            }
        }
        #endregion

        #region Initialisation

        /// <summary>
        /// Layout is suspended on the panel and the control while children are added and sized, so
        /// one layout pass happens at the end. BeginInit and EndInit bracket the combo's
        /// properties.
        /// </summary>
        protected void Initialize()
        {

            this.bottomPanel = new System.Windows.Forms.Panel();
            this.searchTextBox = new System.Windows.Forms.TextBox();
            this.ippComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ippLabel = new System.Windows.Forms.Label();
            this.searchButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ippComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.searchTextBox);
            this.bottomPanel.Controls.Add(this.ippComboBox);
            this.bottomPanel.Controls.Add(this.ippLabel);
            this.bottomPanel.Controls.Add(this.searchButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 34);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(652, 33);
            this.bottomPanel.TabIndex = 0;
            // 
            // searchTextBox
            // 
            this.searchTextBox.Location = new System.Drawing.Point(1, 6);
            this.searchTextBox.Name = "searchTextBox";
            this.searchTextBox.Size = new System.Drawing.Size(260, 22);
            this.searchTextBox.TabIndex = 3;
            // 
            // ippComboBox
            // 
            this.ippComboBox.EditValue = ItemsPerPage;
            this.ippComboBox.Location = new System.Drawing.Point(453, 8);
            this.ippComboBox.Name = "ippComboBox";
            // EditValue was set above to the int from configuration, while these items are
            // strings. A configured size that is not in the list, such as 40, still shows as the
            // initial value.
            this.ippComboBox.Properties.Items.AddRange(new object[] {
            "25",
            "50",
            "75",
            "100",
            "150",
            "250",
            "500"});
            // Hiding the text editor means the user can only pick from the listed sizes, not type
            // one.
            this.ippComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.ippComboBox.Size = new System.Drawing.Size(62, 22);
            this.ippComboBox.TabIndex = 2;
            // 
            // ippLabel
            // 
            this.ippLabel.Location = new System.Drawing.Point(363, 6);
            this.ippLabel.Name = "ippLabel";
            this.ippLabel.Size = new System.Drawing.Size(87, 23);
            this.ippLabel.TabIndex = 1;
            this.ippLabel.Text = "Items per page:";
            this.ippLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // searchButton
            // 
            this.searchButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.searchButton.Location = new System.Drawing.Point(282, 6);
            this.searchButton.Name = "searchButton";
            this.searchButton.Size = new System.Drawing.Size(75, 23);
            this.searchButton.TabIndex = 0;
            this.searchButton.Text = "Search";
            this.searchButton.UseVisualStyleBackColor = true;
            // 
            // fillPanel
            // 
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(652, 34);
            this.fillPanel.TabIndex = 1;
            // 
            // DataDrivenGridViewSearchControl
            // 
            this.Controls.Add(this.fillPanel);
            // Docking is laid out from the last-added control backward, so the bottom panel claims
            // its 33-pixel strip first and the fill panel takes the rest.
            this.Controls.Add(this.bottomPanel);
            this.Name = "DataDrivenGridViewSearchControl";
            this.Size = new System.Drawing.Size(652, 67);
            this.bottomPanel.ResumeLayout(false);
            this.bottomPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ippComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Events

        /// <summary>
        /// Handler for the search event.
        /// </summary>
        /// <param name="parameters">The passed in parameters.</param>
        /// <param name="itemsPerPage">The number of items per page.</param>
        public delegate void SearchHandler(List<DDQueryParameter> parameters, int itemsPerPage);


        /// <summary>
        /// A search event occurred.
        /// </summary>
        public abstract event SearchHandler Search;

        #endregion

        #region Abstract Methods

        /// <summary>
        /// Gets or sets the model.
        /// </summary>
        /// <value>
        /// The model.
        /// </value>
        public abstract IDataDrivenModel Model { get; set; }

        /// <summary>
        /// Saves the preferences.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public abstract bool SavePreferences(string instance);

        /// <summary>
        /// Loads the preferences.
        /// </summary>
        /// <param name="instance">The instance.</param>
        /// <returns></returns>
        public abstract bool LoadPreferences(string instance);

        #endregion
    }

}
