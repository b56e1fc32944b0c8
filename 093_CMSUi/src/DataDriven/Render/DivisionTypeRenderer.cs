/*
 * Lists the firm's divisions in a drop-down and remembers the chosen division as a user
 * preference. Initialise fills the combo box from the firm's "Divisions" collection. It then loads
 * the stored division id into a static field shared by every instance, but only while that field
 * is still invalid, and selects that division. SetValue matches an int id, an entity, a descriptor
 * or a name against the listed divisions, and a selection change updates currentValue and raises
 * ValueChanged. Reading Value writes the selection back to preferences when it differs from the
 * cached id.
 */
namespace CMS.Ui.DataDriven.Render
{
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using CMS.Business;
    using CMS.Business.DataDriven;
    using CMS.Business.Util;
    using CMS.Ui.Preference;

    public class DivisionTypeRenderer : ADefaultRenderer
    {
		private static readonly string PREFERENCE_KEY = "division.type.renderer";
	    private static readonly string PREFERENCE_DIVISION = "division.id";
        /// <summary>
        /// Static, so one cached division id serves all renderers in the process; INVALID_ID means
        /// preferences have not yet supplied a value.
        /// </summary>
        private static int DIVISION_PREFERENCE = InfoBase.INVALID_ID;

		/// <summary>
		/// Combo box item that pairs the division info with its name; ToString gives the text the
		/// combo box shows.
		/// </summary>
		private class Division
		{
			public string divisionName = string.Empty;
			public IDataDrivenInfo divisionInfo = null;

			public Division(string name, IDataDrivenInfo divisionInfo)
			{ 
				divisionName = name;
				this.divisionInfo = divisionInfo;
			}
			public override string ToString()
			{
				return divisionName;
			}
		}

        protected DevExpress.XtraEditors.ComboBoxEdit comboBox;

        // Fields.
        protected Hashtable configAttributes = null;

        // Events
        public override event EventHandler ValueChanged;

        // Current value
        protected object currentValue = null;

        // Required designer variable.
        private System.ComponentModel.IContainer components = null;

        // Constructors.

        /// <summary>
        /// Class constructor.
        /// </summary>
        public DivisionTypeRenderer()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>Initialises the ddrendere based on the config attribs</summary>
        public override bool Initialise(Hashtable configAttributes)
        {
            if (!base.Initialise(configAttributes))
                return false;

            this.configAttributes = configAttributes;

            // The handler is attached before the firm lookups below, so it stays attached even
            // when Initialise later returns false.
            comboBox.SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);

            IDataDrivenInfo firm = DDFirmHelper.Instance.GetFirm();

            // A missing firm, attribute or collection returns false and leaves the combo box
            // empty.
            if (firm == null)
                return false;

            // Get the firms divisions
            IDataDrivenAttribute attrib = EntityUtil.GetAttribute("Divisions", firm);

            if (attrib == null)
                return false;

            OneToManyCollection divisionCollection = attrib.Value as OneToManyCollection;

            if (divisionCollection == null)
                return false;

            foreach (IDataDrivenInfo divisionInfo in divisionCollection)
            {
                comboBox.Properties.Items.Add(new Division(divisionInfo.Name, divisionInfo));
            }
            // Read division from preferences and select appropriate division
            if (DIVISION_PREFERENCE.Equals(InfoBase.INVALID_ID))
            {
                // Only the first renderer reads the store; later instances reuse the cached static
                // id.
                Dictionary<string, object> preferences = PreferenceController.Instance.ReadPreferences(PREFERENCE_KEY);
                string preferenceKeyDivision = string.Format("{0}.{1}", PREFERENCE_KEY, PREFERENCE_DIVISION);

                if (preferences != null && preferences.ContainsKey(preferenceKeyDivision))
                {
                    // The stored value must convert to an int, otherwise Convert.ToInt32 throws
                    // out of Initialise.
                    DIVISION_PREFERENCE = Convert.ToInt32(preferences[preferenceKeyDivision]);
                }
            }

            // Set Value as selected from preferences
            if (!DIVISION_PREFERENCE.Equals(InfoBase.INVALID_ID))
            {
                // The setter selects the matching division. If no item has this id, Value stays
                // null and nothing is applied below. Reading Value back calls SavePreferences,
                // which does nothing here because the selection equals the cached id.
                Value = DIVISION_PREFERENCE;
                IDataDrivenInfo appliedValue = Value as IDataDrivenInfo;
                if (appliedValue != null && info != null && attributeModel != null)
                {
                    // The division is copied into the bound attribute only while that attribute is
                    // still null, so an existing value is never overwritten.
                    attrib = EntityUtil.GetAttribute(attributeModel.Name, info);
                    if (attrib != null && attrib.Value == null)
                    {
                        attrib.Value = appliedValue;
                    }
                }
            }
            return true;
        }

        public override bool DisplayOnly
        {
            get
            {
                return displayOnly;
            }
            set
            {
                displayOnly = value;
                comboBox.Properties.ReadOnly = value;
            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
            // An int is used as the id, and a descriptor or info gives its ID; anything else
            // yields -1. For example, "North" gives -1 and is matched by name below.
            int id = (value is int) ? (int)value : (value is IDataDrivenEntityInfoDescriptor) ? ((IDataDrivenEntityInfoDescriptor)value).ID : (value is IDataDrivenInfo) ? ((IDataDrivenInfo)value).ID : -1;

            string divisionName = string.Empty;

            if (id == -1 && (value is string))
                divisionName = Convert.ToString(value);

            // Null, an empty string or any other type returns without changing the selection.
            if (id == -1 && string.IsNullOrEmpty(divisionName))
                return;

            // The caller's notifyChanges governs only the events raised during this call; the
            // previous flag is restored afterwards.
            bool original = notifyingChanges;
            notifyingChanges = notifyChanges;

            // Find the matching division
            foreach (Division division in this.comboBox.Properties.Items)
            {
                // Names are compared ignoring case. The loop stops at the first match, and if
                // nothing matches the selection is left unchanged.
                if ((!string.IsNullOrEmpty(divisionName) && string.Compare(divisionName, division.divisionName, true) == 0) || division.divisionInfo.ID == id)
                {
                    if (!object.ReferenceEquals(this.comboBox.SelectedItem, division))
                    {
                        // currentValue briefly holds the Division. When the new selection raises
                        // SelectedIndexChanged, OnSelectedIndexChanged replaces it with the
                        // division's info.
                        this.comboBox.SelectedItem = this.currentValue = division;
                    }
                    break;
                }
            }

            // Reset state
            notifyingChanges = original;
        }

        public override object Value
        {
            get
            {
                // The getter has a side effect: each read may persist the current selection.
                SavePreferences();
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
                // A value that is not an int becomes -1. SetValue then finds neither an id nor a
                // name and returns, so the selection is kept.
                this.Value = (value is int) ? value : -1;
            }
        }

        protected override Control getValueControl()
        {
            return comboBox;
        }

        public override void OnLoad()
        {
            base.OnLoad();
            RunValidation();
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // Any selection that is not a Division gives a null value.
            currentValue = (comboBox.SelectedItem as Division != null) ? (comboBox.SelectedItem as Division).divisionInfo : null;

            RunValidation();

            if (notifyingChanges && !DisplayOnly && ValueChanged != null)
            {
                ValueChanged(this, e);
            }
        }

        private void CustomInitializeComponent()
        {
            // Retrieve system setting value for the fix height setting.
            if (CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                // Fix the width to single line height
                MaximumSize = new System.Drawing.Size(ADefaultRenderer.MAX_WIDTH, Height);
            }
        }

        private void SavePreferences()
        {
            try
            {
                // Returns early when nothing valid is selected or the id already matches the
                // cache, so repeated reads of Value write nothing.
                if (comboBox.SelectedItem == null || !(comboBox.SelectedItem is Division) || (comboBox.SelectedItem as Division).divisionInfo.ID.Equals(DIVISION_PREFERENCE))
                    return;

                // The cache is updated before the save, so if saving throws, the error is only
                // logged and the new id stays cached.
                DIVISION_PREFERENCE = (comboBox.SelectedItem as Division).divisionInfo.ID;

                Dictionary<string, object> existingPreferences = PreferenceController.Instance.ReadPreferences(PREFERENCE_KEY);
                string preferenceKeyDivision = string.Format("{0}.{1}", PREFERENCE_KEY, PREFERENCE_DIVISION);

                Dictionary<string, object> updatePreferences = new Dictionary<string, object>();
                updatePreferences.Add(preferenceKeyDivision, DIVISION_PREFERENCE);
                PreferenceController.Instance.SavePreferences(updatePreferences);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // This save runs whether disposing is true or false, after components are released and
            // before base disposal.
            Dictionary<string, object> preferences = new Dictionary<string, object>();
            if (comboBox.SelectedItem is IDataDrivenInfo)
            {
                preferences[string.Format("{0}.{1}", PREFERENCE_KEY, PREFERENCE_DIVISION)] = (comboBox.SelectedItem as IDataDrivenInfo).ID;
            }
            PreferenceController.Instance.SavePreferences(preferences);

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.comboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.ddLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
            this.comboBox.Location = new System.Drawing.Point(93, 3);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(180, 21);
            this.comboBox.TabIndex = 0;
            this.comboBox.EditValue = string.Empty;
            this.comboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;

            this.comboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.comboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.comboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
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
            // DivisionTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.comboBox);
            this.Controls.Add(this.ddLabel);
            this.Name = "DivisionTypeRenderer";
            this.Size = new System.Drawing.Size(276, 29);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
