using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;


using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;

using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render {
    /// <summary>
    /// Renders a dropdown whose items are the configured elements, optionally narrowed by record
    /// category, followed by a shared data source list that permitted users can edit through the
    /// Edit button.
    /// </summary>
    public class ComboTypeRenderer : ADefaultRenderer, IRendererEx, IRenderer {
        #region renderer parameters
        /// <summary>
        /// Dropdown item specification.
        /// The format has to be like [category1~item1;item2;item3;...][category2~item1;item2...]...
        /// </summary>
        public static readonly string COMBO_ITEMS = "elements";
        // Combo text box editing style: 	<value>Standard</value> <value>DropDownList</value> <value>DropDown</value> <value>HideTextEditor</value> 
        public static string DROPDOWN_STYLE = "dropdownstyle";
        public static string DROPDOWN_STYLE_DROPDOWNLIST = "dropdownlist";
        public static string DROPDOWN_STYLE_DROPDOWN = "dropdown";
        public static string DROPDOWN_STYLE_HIDE = "hidetexteditor";
        // Combo sorted: true or false
        public static string SORTED = "sorted";
        public static readonly char ELEMENT_SEPARATER = ';';
        public static readonly char CATEGORY_SEPARATER = '~';
        public static string ENABLE_MOUSE_WHEEL = "enablemousewheel";

        public static readonly string DATASOURCE = "datasource";
        public static string DATASOURCE_EDITOR_ROLES = "datasource.editors";
        #endregion

        #region control definitions



        protected System.Windows.Forms.Panel panel;
        protected System.Windows.Forms.Panel fillPanel;
        protected System.Windows.Forms.Panel rightPanel;
        
        protected ComboBoxEditNoMouseWheel comboBox;
        
        protected System.Windows.Forms.Button editButton;
        #endregion

        protected Hashtable configAttributes = null;
        private string dataSourceElements = string.Empty;
        private string elements = null;
        private string dataSourceKey = string.Empty;
        private bool changed = false;
        protected string ko = string.Empty;

        private List<string> UserRoleList = new List<string>() { "Administrator", "Dropdown Editor" };

        private bool elementsSet = false;

        private System.ComponentModel.IContainer components = null;

        #region ComboBox Editor without Mouse wheel
        public class ComboBoxEditNoMouseWheel : DevExpress.XtraEditors.ComboBoxEdit
        {
            public bool EnableMouseWheel {
                get { return enablemousewheel; }
                set  { enablemousewheel = value; }
            }

            protected override void OnMouseWheel(MouseEventArgs e)
            {
                if (enablemousewheel)
                {
                    base.OnMouseWheel(e);
                }
            }

            private bool enablemousewheel = false;
        }

        #endregion

        /// <summary>
        /// constructor.
        /// </summary>
        public ComboTypeRenderer() {
            InitializeComponent();

            CustomInitializeComponent();
        }

        /// <summary>
        /// A text changed event is raised by the value object.
        /// </summary>
        public override event System.EventHandler ValueChanged;

        /// <summary>
        /// Initialise the interface element with the given configuration attributes.
        /// </summary>
        /// <param name="configAttributes">configuration attributes.</param>
        /// <returns>true on successful configuration, false otherwise.</returns>
        public override bool Initialise(Hashtable configAttributes) {
            if (!base.Initialise(configAttributes)) {
                return false;
            }
            this.configAttributes = configAttributes;

            // An unrecognised style, including "dropdownlist", falls through to DisableTextEditor,
            // which allows selection only.
            if (this.configAttributes.ContainsKey(DROPDOWN_STYLE) && !String.IsNullOrEmpty(this.configAttributes[DROPDOWN_STYLE] as string)) {
                if (String.Compare(this.configAttributes[DROPDOWN_STYLE] as string, DROPDOWN_STYLE_DROPDOWN, true) == 0) {
                    comboBox.Properties.TextEditStyle = TextEditStyles.Standard;
                } else if (String.Compare(this.configAttributes[DROPDOWN_STYLE] as string, DROPDOWN_STYLE_HIDE, true) == 0) {
                    comboBox.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
                } else {
                    comboBox.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                }
            }

            // Enable or disable mouse wheel for scrolling the combo box
            if (this.configAttributes.ContainsKey(ENABLE_MOUSE_WHEEL) && !String.IsNullOrEmpty(this.configAttributes[ENABLE_MOUSE_WHEEL] as string)) {                
                // This comparison is case-sensitive, so only "True" with that exact casing enables
                // the wheel, unlike SORTED below.
                comboBox.EnableMouseWheel = (String.Compare(Convert.ToString(this.configAttributes[ENABLE_MOUSE_WHEEL]), Boolean.TrueString, false) == 0);                
            }

           comboBox.Properties.Sorted = this.configAttributes.ContainsKey(SORTED) && String.Compare(Convert.ToString(this.configAttributes[SORTED]), Boolean.TrueString, true) == 0;

            if (this.configAttributes.ContainsKey(COMBO_ITEMS)) {
                // Set items
                elements = (string)this.configAttributes[COMBO_ITEMS];
            }

            // Items must be loaded before the change handlers are attached, so filling the list
            // does not raise ValueChanged.
            SetComboBoxElements(comboBox, this.configAttributes, ref elements, ref dataSourceKey, ref dataSourceElements, info, attributeModel);

            // DislayStyle has to be set before this event handler to avoid triggering it when the editor is initialised.
            if (comboBox.Properties.TextEditStyle == TextEditStyles.DisableTextEditor) {
                comboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
            }else {
                comboBox.SelectedIndexChanged += new System.EventHandler(this.OnSelectedIndexChanged);
                // we need to add this to make the notification independant of if a record has been selected or not
                comboBox.TextChanged += new EventHandler(OnSelectedIndexChanged);
            }

            comboBox.Name = String.Format("comboBox{0}", attributeModel.Name);
            editButton.Name = String.Format("editButton{0}", attributeModel.Name);

            return true;
        }
    
        /// <summary>
        /// Returns whether the user has focus.
        /// </summary>
        public override bool HasUserFocus {
            // Reports focus only after the user changed the value since focus last moved;
            // OnFocusChanged resets the flag.
            get { return comboBox.ContainsFocus && changed; }
        }

        /// <summary>
        /// Get/Set whether has to be for display only.
        /// </summary>
        public override bool DisplayOnly {
            get { return comboBox.Properties.ReadOnly; }
            set { comboBox.Properties.ReadOnly = value; }
        }
      
        /// <summary>
        /// Assign the specified value to the value Control.
        /// The value can only be a string.
        /// </summary>
        /// <param name="value">object value to be assigned to this renderer.</param>
        /// <param name="notifyChanges">a parameter to indicate if a change notification should get called.</param>
        public override void SetValue(object value, bool notifyChanges) {
            // An int value is treated as an item index; an index outside the list leaves the int,
            // which the string test below then ignores.
            if (value is int) {
                // Set the index value and the combo value will be the corresponding text
                int index = (int)value;
                if (-1 < index && index < comboBox.Properties.Items.Count) {
                    value = comboBox.Properties.Items[index];
                }
            }

            if (!(value is string)) {
                return;
            }

            // The notification flag is swapped only for this assignment and restored afterwards,
            // so the caller's choice does not persist.
            bool changes = notifyingChanges;
            notifyingChanges = notifyChanges;
            comboBox.Text = ko = value as string;
            notifyingChanges = changes;
        }

        /// <summary>
        /// Get/Set the object value for this Control.
        /// </summary>
        public override object Value {
            get { return ko; }
            set { SetValue(value, true); }
        }

        /// <summary>
        /// Copy the given value to this Control.
        /// The value will be the text associated to the given value.
        /// </summary>
        public override object CopyValue {
            set { Value = (value is string) ? value : string.Empty; }
        }

        /// <summary>
        /// Returns the display text for the value of the given attribute.
        /// An index value is resolved to the text of the corresponding item.
        /// </summary>
        /// <param name="attribute">attribute specifying the value.</param>
        /// <returns>string value for display.</returns>
        public string ToDisplayValue(IDataDrivenAttribute attribute, IDataDrivenInfo info) {
            if (attribute.Value is string) {
                return attribute.Value as string;
            }else if (attribute.Value is int) {
                // Get configuration attributes
                int index = (int)attribute.Value;

                // -1 means no selection and gives empty text without loading any items.
                if (index == -1) {
                    return string.Empty;
                }

                Hashtable attrs = new Hashtable();
                string allItems = string.Empty;

                if (attribute.Model.UiControl.Attributes.ContainsKey(COMBO_ITEMS)) {
                    attrs[COMBO_ITEMS] = attribute.Model.UiControl.Attributes[COMBO_ITEMS];
                    allItems = attrs[COMBO_ITEMS] as string;
                }

                if (attribute.Model.UiControl.Attributes.ContainsKey(DATASOURCE)) {
                    attrs[DATASOURCE] = attribute.Model.UiControl.Attributes[DATASOURCE];
                }

                string key = string.Empty;
                string elements = string.Empty;

                // This fills the live combo box unless it was already filled, in which case the
                // index resolves against the existing items.
                SetComboBoxElements(comboBox, attrs, ref allItems, ref key, ref elements, info, attribute.Model);

                return (!(-1 < index && index < comboBox.Properties.Items.Count)) ? string.Empty : comboBox.Properties.Items[index].ToString();
            }else {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns the value control to be placed on the user interface.
        /// </summary>
        /// <returns>the value control to be displayed on the user interface.</returns>
        protected override System.Windows.Forms.Control getValueControl() {
            return panel;
        }

        /// <summary>
        /// Returns the value control.
        /// </summary>
        public override System.Windows.Forms.Control ValueControl {
            get { return comboBox ; }
        }

        /// <summary>
        /// Add items that have not been previously added.
        /// </summary>
        /// <param name="items">list of items to be added.</param>
        public void AddItems(List<string> items) {
            AddItems(comboBox, items);
        }

        /// <summary>
        /// Add items into the given combo box that have not been previously added.
        /// </summary>
        /// <param name="comboBox">combo box to set items into.</param>
        /// <param name="items">list of items to be added.</param>
        public void AddItems(DevExpress.XtraEditors.ComboBoxEdit comboBox, List<string> items) {
            List<string> itemsList = new List<string>();

            foreach (string item in items) {
                // Items are trimmed before the duplicate check, so " a" and "a" count as the same
                // entry.
                if (!comboBox.Properties.Items.Contains(item.Trim())) {
                    itemsList.Add(item.Trim());
                }
            }

            if (configAttributes != null &&
                configAttributes.ContainsKey(SORTED) && 
                String.Compare(Convert.ToString(configAttributes[SORTED]), Boolean.TrueString, true) == 0) {
                itemsList.Sort(delegate (string x, string y)
                {
                    return CMS.Business.Util.NaturalSortUtil.Compare(x, y);
                });
            }

            // Make sure this flag is not set; otherwise the added items will be sorted.
            comboBox.Properties.Sorted = false;
            comboBox.Properties.Items.AddRange(itemsList);
        }

        /// <summary>
        /// combo box selection handler.
        /// </summary>
        /// <param name="sender">object sending the event.</param>
        /// <param name="e">event arguments.</param>
        private void OnSelectedIndexChanged(object sender, System.EventArgs e) {
            ko = comboBox.Text;
            changed = true;
            RunValidation();

            // Cascading the value set event
            if (notifyingChanges && !DisplayOnly && ValueChanged != null) {
                ValueChanged(this, e);
            }
        }

        // Ignore any mouse whell action
        private void OnComboMouseWheel(object sender, MouseEventArgs e) { }

        private void OnEditClicked(object sender, EventArgs e) {
            ComboTypeRendererDataSourceForm form = new ComboTypeRendererDataSourceForm();
            form.Elements = dataSourceElements;
            form.StartPosition = FormStartPosition.CenterParent;

            if (form.ShowDialog() == DialogResult.OK) {
                // The edited list is written to the shared store first, then read back, so the
                // combo shows the trimmed and de-duplicated form.
                ComboBoxDataSourceUtil.Instance.Set(dataSourceKey, form.Elements);

                string curText = comboBox.Text.Trim();
                comboBox.Properties.Items.Clear();

                dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);

                string allElements = elements ?? string.Empty;

                if (!String.IsNullOrEmpty(allElements) && !String.IsNullOrEmpty(dataSourceElements)) {
                    allElements = string.Format("{0};", allElements);
                }

                allElements = string.Format("{0}{1}", allElements, dataSourceElements ?? string.Empty);

                if (allElements != null) {
                    foreach (string ele in allElements.Split(ELEMENT_SEPARATER)) {

                        if (!comboBox.Properties.Items.Contains(ele)) {
                            comboBox.Properties.Items.Add(ele);
                        }
                    }
                }

                // An empty selection takes the item the user last added in the dialog; otherwise
                // the earlier text is kept, even if it is no longer an item.
                comboBox.EditValue = (String.IsNullOrEmpty(curText) && !string.IsNullOrEmpty(form.LastAdded)) ? form.LastAdded.Trim() : curText;
            }
        }

        private void OnFocusChanged(object sender, EventArgs e) {
            changed = false;
        }

        /// <summary>
        /// Perform custom initialisation.
        /// </summary>
        private void CustomInitializeComponent() {
            // Install the callback function for mouse wheel scroll events.
            comboBox.Properties.MouseWheel += OnComboMouseWheel;

            rightPanel.Visible = false;
            comboBox.GotFocus += new EventHandler(OnFocusChanged);
            comboBox.LostFocus += new EventHandler(OnFocusChanged);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false)) {
                this.MaximumSize = new Size(MAX_WIDTH, this.Height);
            }
        }

        /// <summary>
        /// Set elements to the specified combo box according to the give configuration attributes.
        /// </summary>
        /// <param name="comboBox">combo box control.</param>
        /// <param name="configAttributes">configuration attributes.</param>
        /// <param name="ddInfo">IDataDrivenInfo object.</param>
        private void SetComboBoxElements(DevExpress.XtraEditors.ComboBoxEdit comboBox, Hashtable configAttributes, ref string elements, ref string dataSourceKey, ref string dataSourceElements, IDataDrivenInfo ddInfo, IDataDrivenAttributeModel attributeModel) {
            // Items are loaded only once per renderer; later calls, including those from
            // ToDisplayValue, reuse whatever items the combo box already holds.
            if (elementsSet) {
                return;
            }
            elementsSet = true;

            // Set configured items: if the items are specified as [cat1~item1;item2;item3][cat2~item4;item5;item6]... then the combo box gets the items of the matching category.
            if (configAttributes.ContainsKey(COMBO_ITEMS)) {
                // Get items if they are specified with category identifying
                if (elements.IndexOf(CATEGORY_SEPARATER) != -1) {
                    if (configAttributes.ContainsKey(INFO_OBJECT)) {
                        if (ddInfo != null) {
                            AttributeProperties infoAttributes = ddInfo.Model.Attributes;

                            if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey)) {
                                infoAttributes = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];
                            }

                            string category = infoAttributes[CATEGORY];
                            string instance = infoAttributes[INSTANCE];

                            if (category == null) {
                                category = string.Empty;
                            }

                            if (instance == null) {
                                instance = string.Empty;
                            }

                            // Category and instance are joined with no separator, so category "A"
                            // with instance "B" looks up the bracket labelled "AB" before trying
                            // "A", then "B", then an unlabelled bracket.
                            string idx = string.Format("{0}{1}", category, instance);

                            // values defined in config
                            Dictionary<string, string> arrItems = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                            // The lazy match stops at the first ']', so an item text cannot
                            // contain ']' without cutting its bracket short.
                            foreach (Match match in new System.Text.RegularExpressions.Regex(@"\[.*?\]", RegexOptions.IgnoreCase, CMSConfigurationSettings.RegexTimeout).Matches(elements)) {
                                // eliminate the first char '[', and the last one ']'
                                string astr = match.Value.Substring(1, match.Value.Length - 2);

                                // Get category name
                                string cat = string.Empty;
                                int seperatorIdx = astr.IndexOf(CATEGORY_SEPARATER);

                                if (seperatorIdx != -1) {
                                    cat = astr.Substring(0, seperatorIdx);
                                    astr = astr.Substring(seperatorIdx + 1, astr.Length - (seperatorIdx + 1));
                                }

                                // A later bracket with the same label, compared
                                // case-insensitively, replaces an earlier one.
                                arrItems[cat] = astr;
                            }

                            if (arrItems.ContainsKey(idx)) {
                                elements = arrItems[idx];
                            } else if (arrItems.ContainsKey(category)) {
                                elements = arrItems[category];
                            } else if (arrItems.ContainsKey(instance)) {
                                elements = arrItems[instance];
                            } else if (arrItems.ContainsKey(string.Empty)) {
                                elements = arrItems[string.Empty];
                            } else {
                                // When a category list is used and no bracket matches, the
                                // configured list is empty and only data source items remain.
                                elements = string.Empty;
                            }
                        }
                    }
                }
            }

            // Set data source items
            if (configAttributes.ContainsKey(DATASOURCE)) {
                // Any value other than "true" or "false" is used directly as the shared list key;
                // "false" still builds the generated key, as "true" does.
                if (String.Compare((string)configAttributes[DATASOURCE], Boolean.TrueString, true) != 0 && String.Compare((string)configAttributes[DATASOURCE], Boolean.FalseString, true) != 0) {
                    dataSourceKey = (string)configAttributes[DATASOURCE];
                } else if (ddInfo != null) {
                    AttributeProperties infoAttributes = ddInfo.Model.Attributes;

                    if (DataDrivenControlEx.CONFIG_SESSIONS.ContainsKey(configSessionKey)) {
                        infoAttributes = DataDrivenControlEx.CONFIG_SESSIONS[configSessionKey];
                    }

                    string category = infoAttributes[CATEGORY];
                    string instance = infoAttributes[INSTANCE];

                    if (category == null) {
                        category = string.Empty;
                    }

                    if (instance == null) {
                        instance = string.Empty;
                    }

                    // Worked key: model id 7, attribute "Status", category "A", instance "B" gives
                    // "7.Status.A.B"; empty parts leave adjacent dots.
                    dataSourceKey = string.Format("{0}.{1}.{2}.{3}", ddInfo.ModelId, attributeModel?.Name ?? string.Empty, category, instance);
                }

                // Extra editor roles are appended on each load and never removed, so the role list
                // grows if this path runs again.
                if (configAttributes.ContainsKey(DATASOURCE_EDITOR_ROLES) && !string.IsNullOrWhiteSpace((string)configAttributes[DATASOURCE_EDITOR_ROLES]))
                    UserRoleList.AddRange(((string)configAttributes[DATASOURCE_EDITOR_ROLES]).Split(ELEMENT_SEPARATER));

                foreach (string r in UserRoleList)
                {
                    // The Edit panel becomes visible if the user has any listed role; the
                    // permission check below can also turn it on, but never off.
                    if (Ui.Util.Authentication.Instance.LoggedOnUser.HasRole(r))
                    {
                        rightPanel.Visible = true;
                        break;
                    }
                }
                try
                {
                    // Any exception from the permission lookup is swallowed, leaving visibility as
                    // the role check decided.
                    rightPanel.Visible |= CMS.Business.Security.Shared.RoleController.Instance.HasPermission("Drop Down Editor", new string[] { "UPDATE" }, Ui.Util.Authentication.Instance.LoggedOnUser.ID);
                }
                catch {}

                dataSourceElements = ComboBoxDataSourceUtil.Instance.Get(dataSourceKey);
            }

            string theElements = elements ?? string.Empty;

            // Trimming and de-duplicating here changes the stored form of the shared list, so a
            // saved value with surrounding spaces may no longer match an item.
            List<string> hshtmp = dataSourceElements.Split(ELEMENT_SEPARATER).Select(element => element.Trim()).Distinct().ToList(); // this can cause data to not save properly
            dataSourceElements = string.Join(ELEMENT_SEPARATER.ToString(), hshtmp);

            if (!string.IsNullOrWhiteSpace(dataSourceElements))
            {
                string sep = (!string.IsNullOrWhiteSpace(theElements)) ? ELEMENT_SEPARATER.ToString() : string.Empty;
                // The combined string is trimmed so a trailing space after the last separator does
                // not create a near-duplicate item.
                theElements = string.Format("{0}{1}{2}", theElements, sep, dataSourceElements).Trim(); // strings are trimmed to prevent duplicate elements caused by having a space and elements seperator at the end
            }

            if (!String.IsNullOrEmpty(theElements))
            {
                // Set items
                AddItems(comboBox, theElements.Split(ELEMENT_SEPARATER).Distinct().ToList()); // this can cause data to not save properly
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.comboBox = new ComboBoxEditNoMouseWheel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.panel = new System.Windows.Forms.Panel();
            this.fillPanel = new Panel();
            this.rightPanel = new Panel();
            this.editButton = new System.Windows.Forms.Button();

            this.SuspendLayout();

            this.ddLabel.AutoSize = true;
            this.ddLabel.Location = new System.Drawing.Point(8, 8);
            this.ddLabel.Name = "label";
            this.ddLabel.Size = new System.Drawing.Size(81, 13);
            this.ddLabel.TabIndex = 0;
            this.ddLabel.Text = "Label is a horse";
            this.ddLabel.TextAlign = ContentAlignment.MiddleRight;

            this.comboBox.Dock = DockStyle.Fill;
            this.comboBox.Location = new System.Drawing.Point(0, 0);
            this.comboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(344, 20);
            this.comboBox.TabIndex = 1;
            this.comboBox.EditValue = string.Empty;
            this.comboBox.Properties.Mask.MaskType = MaskType.None;
            this.comboBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.comboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.comboBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;

            this.fillPanel.Dock = DockStyle.Fill;
            this.fillPanel.Controls.Add(this.comboBox);
            this.fillPanel.Size = new Size(346, 28);

            this.editButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.editButton.Location = new Point(2, 0);
            this.editButton.Name = "editButton";
            this.editButton.Size = new System.Drawing.Size(48, 20);
            this.editButton.TabIndex = 1;
            this.editButton.Text = "Edit";
            this.editButton.Click += new EventHandler(OnEditClicked);

            this.rightPanel.Dock = DockStyle.Right;
            this.rightPanel.Size = new Size(50, 28);
            this.rightPanel.Controls.Add(this.editButton);

            this.panel.Controls.Add(this.fillPanel);
            this.panel.Controls.Add(this.rightPanel);
            this.panel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.panel.Location = new System.Drawing.Point(93, 4);
            this.panel.Name = "dateEdit";
            this.panel.Size = new System.Drawing.Size(414, 24);
            this.panel.TabIndex = 1;
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Controls.Add(this.ddLabel);
            this.Name = "ComboTypeRenderer";
            this.Size = new System.Drawing.Size(516, 28);

            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        #endregion
       
    }
}
