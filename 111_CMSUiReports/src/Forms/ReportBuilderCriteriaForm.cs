/*
 * Edits one report filter criterion in a fixed dialog. The caller sets AttributeModels and Models,
 * assigns Criteria, shows the form, and reads Criteria back after OK. Assigning Criteria loads the
 * checkboxes and then calls SetAttribute. SetAttribute builds a renderer from the chosen
 * attribute's UI control class name and places its editor inside the checkable default-value
 * group. The fields defaultValue and modelDefaultValue are shared by SetAttribute, the renderer's
 * ValueChanged handler and the group's CheckedChanged handler. The first holds the live default
 * while the group is checked, and the second keeps a value to restore when the group is rechecked.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.Reports;
using CMS.Business.Util;
using CMS.Ui.Forms;
using CMS.Ui.DataDriven.Render;
using CMS.Ui.DataDriven;
using CMS.Ui.Util;

namespace CMS.Ui.Reports.Forms
{
    public class ReportBuilderCriteriaForm : CMSForm
    {
        /// <summary>
        /// Must be set before Criteria is assigned, because the Criteria setter and the attribute
        /// picker look keys up in this dictionary.
        /// </summary>
        public Dictionary<string, IDataDrivenAttributeModel> AttributeModels
        {
            set { this.attributeModels = value; }
        }
        /// <summary>
        /// Only the first name is used. SetAttribute fetches that model from DDMdlCache to give the
        /// renderer an instance, and a null or empty list leaves the renderer without one.
        /// </summary>
        public List<string> Models
        {
            set { this.models = value; }
        }

        /// <summary>
        /// Reading writes the current control state into the same criteria object and returns that
        /// object.
        /// </summary>
        public IReportCriteria Criteria
        {
            get
            {
                // The text box holds the key of the chosen attribute, as SetAttribute writes it,
                // so it is empty until one is picked.
                this.criteria.Attribute = attributeTextBox.Text;
                // An empty title falls back to the selected attribute's name. The Tag is only set
                // by SetAttribute, so with no attribute chosen the title stays empty.
                this.criteria.Title = (this.titleText.Text == string.Empty && attributeTextBox.Tag is AttributeItem) ? (attributeTextBox.Tag as AttributeItem).Attribute.Name : this.titleText.Text.Trim();
                this.criteria.Comparison = (comparisonComboBox.SelectedItem as ComparisonItem).Comparison;
                this.criteria.Operator = (operatorComboBox.SelectedItem as OperatorItem).Operator;
                // A default is kept only while the group is checked; the handlers also hold
                // defaultValue at null while it is unchecked.
                this.criteria.DefaultValue = (groupBox.Checked) ? this.defaultValue : null;
                // The checkbox is labelled Can be changed, so its meaning is the inverse of
                // IsPrivate: checked means not private.
                this.criteria.IsPrivate = !isPrivateCheckBox.Checked;
                return this.criteria;
            }
            set
            {
                this.criteria = value;
                this.defaultValue = this.criteria.DefaultValue;
                // A loaded default is also stashed in modelDefaultValue so that unchecking and
                // rechecking the group restores it.
                if (defaultValue != null)
                { this.modelDefaultValue = defaultValue; }
                isPrivateCheckBox.Checked = !criteria.IsPrivate;
                // This follows the checkbox line above. Clearing that box runs OnIsPrivateChanged,
                // which unchecks the group, and this step then rechecks it for a private
                // criterion.
                if (this.defaultValue != null || this.criteria.IsPrivate == true)
                {
                    groupBox.Checked = true;
                }
                else
                {
                    groupBox.Checked = false;
                }

                // An attribute key missing from AttributeModels stops here. Title, comparison and
                // operator then keep what the form already shows, and no renderer is built.
                if (!this.attributeModels.ContainsKey(this.criteria.Attribute))
                { return; }
                AttributeItem attributeItem = new AttributeItem(this.criteria.Attribute, this.attributeModels[this.criteria.Attribute]);
                this.SetAttribute(attributeItem, this.defaultValue);
                this.titleText.Text = this.criteria.Title;
                // The combo items are sorted by label, so the match is found by comparing enum
                // values rather than by index. With no match the previous selection stays.
                for (int index = 0; index < this.comparisonComboBox.Items.Count; index++)
                {
                    if ((this.comparisonComboBox.Items[index] as ComparisonItem).Comparison == this.criteria.Comparison)
                    {
                        this.comparisonComboBox.SelectedIndex = index;
                        break;
                    }
                }
                for (int index = 0; index < this.operatorComboBox.Items.Count; index++)
                {
                    if ((this.operatorComboBox.Items[index] as OperatorItem).Operator == this.criteria.Operator)
                    {
                        this.operatorComboBox.SelectedIndex = index;
                        break;
                    }
                }
            }
        }

        private Panel southPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Panel fillPanel;
        private Panel defaultValuePanel;
        private Panel topFillPanel;
        private ComboBox operatorComboBox;
        private Label operatorLabel;
        private ComboBox comparisonComboBox;
        private Label comparisonLabel;
        private TextBox titleText;
        private Label nameLabel;
        private Label modelLabel;
        private CheckableGroupBox groupBox;
        private CheckBox isPrivateCheckBox;
        private Label isPrivateLabel;
        private System.Windows.Forms.Button selectAttributeButton;
        private System.Windows.Forms.TextBox attributeTextBox;
        /// <summary>
        /// Starts as a fresh ReportCriteria so reading Criteria works even if it was never
        /// assigned.
        /// </summary>
        private IReportCriteria criteria = new ReportCriteria();
        /// <summary>
        /// The default the criterion will carry; it follows the editor only while the group box is
        /// checked and is null otherwise.
        /// </summary>
        private object defaultValue = null;

        private Dictionary<string, IDataDrivenAttributeModel> attributeModels = null;
        private List<string> models = null;
        /// <summary>
        /// Holds a default to restore when the group is rechecked, or the one derived from the
        /// attribute's SQL type. It is cleared when a different attribute is picked.
        /// </summary>
        private object modelDefaultValue = null;

        private System.ComponentModel.IContainer components = null;

        public ReportBuilderCriteriaForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// The designer's placeholder strings in both combo boxes are replaced by item objects.
        /// Both boxes are Sorted, so index 0 selects the alphabetically first label, not the first
        /// enum value. The window title's {0} is filled with the domain here.
        /// </summary>
        private void CustomInitializeComponent()
        {
            this.Text = string.Format(this.Text, DomainManager.Instance.Domain);
            this.groupBox.Checked = false;
            this.groupBox.Text = "Default Value";
            this.groupBox.CheckedChanged += new EventHandler(OnDefaultValueCheckChanged);
            this.comparisonComboBox.Items.Clear();
            foreach (AttributeComparison comparison in Enum.GetValues(typeof(AttributeComparison)))
            { this.comparisonComboBox.Items.Add(new ComparisonItem(comparison)); }
            this.comparisonComboBox.SelectedIndex = 0;
            this.operatorComboBox.Items.Clear();
            foreach (AttributeOperator op in Enum.GetValues(typeof(AttributeOperator)))
            { this.operatorComboBox.Items.Add(new OperatorItem(op)); }
            this.operatorComboBox.SelectedIndex = 0;
            this.isPrivateCheckBox.Checked = true;
            this.isPrivateCheckBox.CheckedChanged += new EventHandler(OnIsPrivateChanged);
        }

        /// <summary>
        /// Clearing Can be changed also unchecks the default value group; checking it leaves the
        /// group as it is.
        /// </summary>
        private void OnIsPrivateChanged(object sender, EventArgs e)
        {
            if (!isPrivateCheckBox.Checked)
            {
                this.groupBox.Checked = isPrivateCheckBox.Checked;
            }
        }

        private void OnAttributeSelect(object sender, EventArgs e)
        {
            ReportBuilderCriteriaAttributeForm builder = new ReportBuilderCriteriaAttributeForm();
            builder.StartPosition = FormStartPosition.CenterParent;
            builder.AttributeModels = this.attributeModels;
            // The picker opens on the current attribute when one has already been chosen.
            if ((attributeTextBox.Tag is AttributeItem)
                && ((attributeTextBox.Tag as AttributeItem).Attribute != null))
            { builder.SelectedAttribute = (attributeTextBox.Tag as AttributeItem).Attribute; }
            if (builder.ShowDialog() == DialogResult.Cancel)
            { return; }
            // The old editor and spacer are removed before SetAttribute adds new ones, otherwise
            // the group would stack controls.
            this.groupBox.Controls.Clear();
            IDataDrivenAttributeModel selectedAttribute = builder.SelectedAttribute;
            string selectedKey = builder.SelectedAttributeKey;
            if (string.IsNullOrEmpty(selectedKey))
            { return; }
            // Picking a different key drops the cached default, so SetAttribute asks the new
            // attribute's SQL type factory for one. Picking the same key keeps it.
            if (!(attributeTextBox.Tag is AttributeItem) || (attributeTextBox.Tag as AttributeItem).Key != selectedKey)
            { this.modelDefaultValue = null; }
            this.SetAttribute(new AttributeItem(selectedKey, selectedAttribute), this.defaultValue);
        }

        private void SetAttribute(AttributeItem attributeItem, object defaultValue)
        {
            // The Tag carries the item for the Criteria title fallback and for preselecting it in
            // the picker.
            this.attributeTextBox.Tag = attributeItem;
            this.attributeTextBox.Text = attributeItem.Key;
            string className = attributeItem.Attribute.UiControl.ClassName;
            // A bare type name gets the assembly name appended so Type.GetType can load it from
            // that library. For example, 'Ns.TextRenderer' becomes 'Ns.TextRenderer,CMSUiLibrary',
            // while a name already containing a comma is used as is.
            if (className.IndexOf(',') == -1)
            { className = string.Format("{0},CMSUiLibrary", className); }
            Type type = Type.GetType(className);
            // If the type or its instance cannot be made, the error is logged and the method
            // returns. The attribute stays shown, but the group box has no editor.
            if (type == null)
            {
                CMSLogger.Logger.Error("Cannot find datadriven renderer - " + ((attributeItem.Attribute.UiControl != null) ? attributeItem.Attribute.UiControl.ToString() : "NULL") + ". Failed to create datadriven attribute - " + attributeItem.Attribute.Name);
                return;
            }
            IRenderer renderer = Activator.CreateInstance(type) as IRenderer;
            if (renderer == null)
            {
                CMSLogger.Logger.Error("Failed to create datadriven attribute '" + attributeItem.Attribute.Name + "' as create failed for renderer type - " + type);
                return;
            }
            
            #region ApplyRenderer
            IDataDrivenModel model = this.models != null && this.models.Count > 0 ? DDMdlCache.Instance.GetModel(this.models[0]) : null;
            IDataDrivenInfo info = model != null ? model.MakeInstance(false) : null;
            IDataDrivenAttribute attribute = null;
            ReportsUtil.Instance.GetAttribute(attributeItem.Key, info, ref attribute, ref model, Authentication.Instance.LoggedOnUser);
            // Later writes win. The control's own attributes go in first, common overrides replace
            // any shared keys, and the model, info object and nullable flag are set last.
            Hashtable attributes = new Hashtable();
            foreach (String attribName in attributeItem.Attribute.UiControl.Attributes.Keys)
            { attributes[attribName] = attributeItem.Attribute.UiControl.Attributes[attribName]; }
            foreach (String attribName in ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES.Keys)
            { attributes[attribName] = ADefaultRenderer.COMMON_ATTRIBUTE_OVERRIDES[attribName]; }
            attributes[ADefaultRenderer.INFO_ATTRIBUTE_MODEL] = attributeItem.Attribute;
            attributes[ADefaultRenderer.INFO_OBJECT] = model == null ? null : model.MakeInstance(false);
            attributes["nullable"] = bool.TrueString;
            renderer.Initialise(attributes);
            Control render = (renderer as ADefaultRenderer).ValueControl;
            (renderer as ADefaultRenderer).ResizeRenderer += new ADefaultRenderer.ResizeRendererHandler(OnDefaultValueResized);
            renderer.Label = attributeItem.Attribute.Name;
            renderer.MaxValue = attributeItem.Attribute.SqlSize;
            renderer.Alignment = System.Drawing.ContentAlignment.MiddleLeft;
            render.Dock = DockStyle.Top;
            render.TabIndex = 0;
            this.groupBox.Controls.Add(render);
            Panel pSpacer = new Panel();
            pSpacer.Dock = DockStyle.Top;
            pSpacer.Size = new System.Drawing.Size(10, 4);
            this.groupBox.Controls.Add(pSpacer);
            // The form grows to fit the editor. With the designer heights 46 and 119, a 20-pixel
            // control gives 46 + 119 + 20 + 58 = 243, the form's initial height.
            this.Size = new System.Drawing.Size(this.Width, this.southPanel.Height + this.topFillPanel.Height + render.Height + 58);
            // Subscribed before the value is set below, so any ValueChanged raised by that
            // assignment reaches OnDefaultValueChanged.
            renderer.ValueChanged += new EventHandler(OnDefaultValueChanged);
            #endregion

            // A saved default is applied only when the group is checked and the editor already
            // holds a non-null value of the same runtime type. Otherwise the attribute's SQL
            // default is used, if the attribute has a SQL class.
            if (groupBox.Checked && this.defaultValue != null
                && renderer.Value != null
                && renderer.Value.GetType() == this.defaultValue.GetType())
            { renderer.Value = this.defaultValue; }
            else if (attributeItem.Attribute.SqlClass != null)
            {
                // The default comes from the attribute's SQL type factory only once per attribute. After that
                // the cached modelDefaultValue is reused.
                if (this.modelDefaultValue == null)
                {
                    ISqlTypeFactoryEx factory = Cache.SqlTypeFactoryCache.Instance[attributeItem.Attribute] as ISqlTypeFactoryEx;
                    if (factory != null)
                    { this.modelDefaultValue = factory.ToDefaultValue(attributeItem.Attribute.DefaultValue); }
                }
                if (this.modelDefaultValue != null)
                {
                    renderer.Value = this.modelDefaultValue;
					// Reading the value back caches it in the form the renderer holds, which later
					// restores reuse.
					this.modelDefaultValue = renderer.Value;
                }
            }
        }

        private void OnDefaultValueCheckChanged(object sender, EventArgs e)
        {
            // Unchecking stashes the current default and clears it, and rechecking restores the
            // stash. For example, with value 5, unchecking gives defaultValue null and
            // modelDefaultValue 5; checking again gives defaultValue 5.
            if (!groupBox.Checked)
            {
                if (defaultValue != null)
                    this.modelDefaultValue = defaultValue;
                this.defaultValue = null;
            }
            else
            {
                defaultValue = modelDefaultValue;
            }
        }

        /// <summary>
        /// Applies the same height formula as SetAttribute, using the renderer's new size.
        /// </summary>
        private void OnDefaultValueResized(Control renderer, System.Drawing.Size size)
        {
            this.Size = new System.Drawing.Size(this.Width, this.southPanel.Height + this.topFillPanel.Height + size.Height + 58);
        }

        /// <summary>
        /// Keeps defaultValue in step with the editor, but only while the group is checked.
        /// </summary>
        private void OnDefaultValueChanged(object sender, EventArgs e)
        { this.defaultValue = (this.groupBox.Checked) ? (sender as IRenderer).Value : null; }

        private void OnSaveClicked(object sender, EventArgs e)
        {
            // A criterion that cannot be changed at run time must carry a default. Save is refused
            // and the dialog stays open until a default is set or the box is checked.
            if (!this.isPrivateCheckBox.Checked && this.defaultValue == null)
            {
                MessageBox.Show("Please provide a defaut value, or allow the this filter to be changed when the report is run.", DomainManager.Instance.Domain + " - Report Filter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            { components.Dispose(); }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The placeholder combo items added here are cleared by
        /// CustomInitializeComponent, and the title is a format string filled in there.
        /// </summary>
        private void InitializeComponent()
        {
            this.southPanel = new Panel();
            this.acceptButton = new Button();
            this.cancelButton = new Button();
            this.fillPanel = new Panel();
            this.defaultValuePanel = new Panel();
            this.groupBox = new CheckableGroupBox();
            this.topFillPanel = new Panel();
            this.isPrivateCheckBox = new CheckBox();
            this.isPrivateLabel = new Label();
            this.operatorComboBox = new ComboBox();
            this.operatorLabel = new Label();
            this.comparisonComboBox = new ComboBox();
            this.comparisonLabel = new Label();
            this.titleText = new TextBox();
            this.nameLabel = new Label();
            this.modelLabel = new Label();
            this.selectAttributeButton = new System.Windows.Forms.Button();
            this.attributeTextBox = new System.Windows.Forms.TextBox();
            this.southPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.defaultValuePanel.SuspendLayout();
            this.topFillPanel.SuspendLayout();
            this.SuspendLayout();
            this.southPanel.Controls.Add(this.acceptButton);
            this.southPanel.Controls.Add(this.cancelButton);
            this.southPanel.Dock = DockStyle.Bottom;
            this.southPanel.Location = new System.Drawing.Point(0, 379);
            this.southPanel.Name = "southPanel";
            this.southPanel.Size = new System.Drawing.Size(435, 46);
            this.southPanel.TabIndex = 0;
            this.acceptButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.acceptButton.Location = new System.Drawing.Point(267, 6);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Save";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new EventHandler(OnSaveClicked);
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Location = new System.Drawing.Point(348, 6);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(OnCancelClicked);
            this.fillPanel.Controls.Add(this.defaultValuePanel);
            this.fillPanel.Controls.Add(this.topFillPanel);
            this.fillPanel.Dock = DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(435, 379);
            this.fillPanel.TabIndex = 5;
            this.defaultValuePanel.Controls.Add(this.groupBox);
            this.defaultValuePanel.Dock = DockStyle.Fill;
            this.defaultValuePanel.Location = new System.Drawing.Point(0, 119);
            this.defaultValuePanel.Name = "defaultValuePanel";
            this.defaultValuePanel.Size = new System.Drawing.Size(435, 260);
            this.defaultValuePanel.TabIndex = 2;
            this.groupBox.Checked = false;
            this.groupBox.Dock = DockStyle.Fill;
            this.groupBox.Location = new System.Drawing.Point(0, 0);
            this.groupBox.Name = "groupBox";
            this.groupBox.Size = new System.Drawing.Size(435, 260);
            this.groupBox.TabIndex = 0;
            this.topFillPanel.Controls.Add(this.selectAttributeButton);
            this.topFillPanel.Controls.Add(this.attributeTextBox);
            this.topFillPanel.Controls.Add(this.isPrivateCheckBox);
            this.topFillPanel.Controls.Add(this.isPrivateLabel);
            this.topFillPanel.Controls.Add(this.operatorComboBox);
            this.topFillPanel.Controls.Add(this.operatorLabel);
            this.topFillPanel.Controls.Add(this.comparisonComboBox);
            this.topFillPanel.Controls.Add(this.comparisonLabel);
            this.topFillPanel.Controls.Add(this.titleText);
            this.topFillPanel.Controls.Add(this.nameLabel);
            this.topFillPanel.Controls.Add(this.modelLabel);
            this.topFillPanel.Dock = DockStyle.Top;
            this.topFillPanel.Location = new System.Drawing.Point(0, 0);
            this.topFillPanel.Name = "topFillPanel";
            this.topFillPanel.Size = new System.Drawing.Size(435, 119);
            this.topFillPanel.TabIndex = 0;
            this.isPrivateCheckBox.AutoSize = true;
            this.isPrivateCheckBox.Location = new System.Drawing.Point(112, 92);
            this.isPrivateCheckBox.Name = "isPrivateCheckBox";
            this.isPrivateCheckBox.Size = new System.Drawing.Size(15, 14);
            this.isPrivateCheckBox.TabIndex = 21;
            this.isPrivateCheckBox.UseVisualStyleBackColor = true;
            this.isPrivateLabel.Location = new System.Drawing.Point(12, 88);
            this.isPrivateLabel.Name = "isPrivateLabel";
            this.isPrivateLabel.Size = new System.Drawing.Size(96, 23);
            this.isPrivateLabel.TabIndex = 20;
            this.isPrivateLabel.Text = "Can be changed:";
            this.isPrivateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.operatorComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.operatorComboBox.Items.AddRange(new object[] { " And " , " Or " });
            this.operatorComboBox.Location = new System.Drawing.Point(348, 67);
            this.operatorComboBox.Name = "operatorComboBox";
            this.operatorComboBox.Size = new System.Drawing.Size(75, 21);
            this.operatorComboBox.Sorted = true;
            this.operatorComboBox.TabIndex = 3;
            this.operatorLabel.Location = new System.Drawing.Point(285, 65);
            this.operatorLabel.Name = "operatorLabel";
            this.operatorLabel.Size = new System.Drawing.Size(57, 23);
            this.operatorLabel.TabIndex = 19;
            this.operatorLabel.Text = "Operator:";
            this.operatorLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.comparisonComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comparisonComboBox.Items.AddRange(new object[] { " != ", " < ", " <= ", " = ", " > ", " >= " });
            this.comparisonComboBox.Location = new System.Drawing.Point(112, 65);
            this.comparisonComboBox.Name = "comparisonComboBox";
            this.comparisonComboBox.Size = new System.Drawing.Size(167, 21);
            this.comparisonComboBox.Sorted = true;
            this.comparisonComboBox.TabIndex = 2;
            this.comparisonLabel.Location = new System.Drawing.Point(12, 63);
            this.comparisonLabel.Name = "comparisonLabel";
            this.comparisonLabel.Size = new System.Drawing.Size(77, 23);
            this.comparisonLabel.TabIndex = 17;
            this.comparisonLabel.Text = "Comparison:";
            this.comparisonLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.titleText.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.titleText.Location = new System.Drawing.Point(112, 39);
            this.titleText.MaxLength = 75;
            this.titleText.Name = "titleText";
            this.titleText.Size = new System.Drawing.Size(311, 20);
            this.titleText.TabIndex = 1;
            this.nameLabel.Location = new System.Drawing.Point(12, 37);
            this.nameLabel.Name = "nameLabel";
            this.nameLabel.Size = new System.Drawing.Size(57, 23);
            this.nameLabel.TabIndex = 15;
            this.nameLabel.Text = "Title:";
            this.nameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.modelLabel.Location = new System.Drawing.Point(12, 10);
            this.modelLabel.Name = "modelLabel";
            this.modelLabel.Size = new System.Drawing.Size(57, 23);
            this.modelLabel.TabIndex = 13;
            this.modelLabel.Text = "Attribute:";
            this.modelLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.attributeTextBox.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            this.attributeTextBox.BackColor = System.Drawing.SystemColors.Window;
            this.attributeTextBox.Location = new System.Drawing.Point(112, 13);
            this.attributeTextBox.Name = "attributeTextBox";
            this.attributeTextBox.ReadOnly = true;
            this.attributeTextBox.Size = new System.Drawing.Size(280, 20);
            this.attributeTextBox.TabIndex = 22;
            this.selectAttributeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.selectAttributeButton.Location = new System.Drawing.Point(398, 12);
            this.selectAttributeButton.Name = "selectAttributeButton";
            this.selectAttributeButton.Size = new System.Drawing.Size(25, 20);
            this.selectAttributeButton.TabIndex = 23;
            this.selectAttributeButton.Text = "...";
            this.selectAttributeButton.UseVisualStyleBackColor = true;
            this.selectAttributeButton.Click += new EventHandler(OnAttributeSelect);
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Size = new System.Drawing.Size(435, 243);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.southPanel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ReportBuilderCriteriaForm";
            this.Text = "{0} - Report Criteria Builder";
            this.southPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.defaultValuePanel.ResumeLayout(false);
            this.topFillPanel.ResumeLayout(false);
            this.topFillPanel.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Pairs an attribute key with its model; ToString gives the key.
        /// </summary>
        private class AttributeItem
        {
            public string Key
            {
                get { return this.key; }
                set { this.key = value; }
            }

            public IDataDrivenAttributeModel Attribute
            {
                get { return this.attribute; }
                set { this.attribute = value; }
            }

            private string key = string.Empty;
            private IDataDrivenAttributeModel attribute = null;

            public AttributeItem(string key, IDataDrivenAttributeModel attribute)
            {
                this.key = key;
                this.attribute = attribute;
            }

            public override string ToString()
            { return this.key; }
        }

        private class ComparisonItem
        {
            public AttributeComparison Comparison
            {
                get { return this.comparison; }
                set { this.comparison = value; }
            }

            private AttributeComparison comparison = AttributeComparison.NotEqualTo;

            public ComparisonItem(AttributeComparison comparison)
            { this.Comparison = comparison; }

            /// <summary>
            /// Splits the enum name at capitals: 'NotEqualTo' becomes ' Not Equal To', trimmed to
            /// 'Not Equal To'. Every capital gets a space, so a run of capitals is spaced letter by
            /// letter.
            /// </summary>
            public override string ToString()
            {
                StringBuilder label = new StringBuilder();
                string comparison = this.comparison.ToString();
                for (int index = 0; index < comparison.Length; index++)
                {
                    Char c = comparison[index];
                    if (Char.IsUpper(c))
                    { label.Append(' '); }
                    label.Append(c);
                }
                return label.ToString().Trim();
            }
        }

        private class OperatorItem
        {
            public AttributeOperator Operator
            {
                get { return this.op; }
                set { this.op = value; }
            }

            private AttributeOperator op = CMS.Business.Reports.AttributeOperator.And;

            public OperatorItem(AttributeOperator op)
            { this.Operator = op; }


            /// <summary>
            /// Uses the same capital splitting as ComparisonItem, so a one-word name such as And
            /// shows unchanged.
            /// </summary>
            public override string ToString()
            {
                StringBuilder label = new StringBuilder();
                string comparison = this.op.ToString();
                for (int index = 0; index < comparison.Length; index++)
                {
                    Char c = comparison[index];
                    if (Char.IsUpper(c))
                    { label.Append(' '); }
                    label.Append(c);
                }
                return label.ToString().Trim();
            }
        }
    }
}
