/*
 * A WinForms renderer that shows one linked entity of another model in a read-only DevExpress text
 * box, with New/Open, Find and Clear buttons beside it. Initialise reads the config attributes and
 * then hides or moves buttons to suit the relationship. Value, SetValue, CopyValue and the three
 * button handlers all end up in ForceValue. ForceValue stores the collection in both currentValue
 * and textBox.Tag, updates the button text and state, and keeps fkId, then validates and may raise
 * ValueChanged. EditInfo reads its entity back out of textBox.Tag, so the Tag must hold the
 * current collection.
 */
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Ui.DataDriven.Forms;
using CMS.Config;
using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using DevExpress.XtraEditors;
using CMS.Ui.Forms;

namespace CMS.Ui.DataDriven.Render
{
    public partial class OneToOneTypeRenderer : ADefaultRenderer
    {
        private const String NULL_TEXT = "nullText";
        private const String DISPLAY_NEW_BUTTON_ATRIBUTE = "displayNewButton";

        protected System.Windows.Forms.Panel labelPanel;
        protected System.Windows.Forms.Panel controlPanel;
        protected System.Windows.Forms.Panel textPanel;
        protected DevExpress.XtraEditors.TextEdit textBox;
        protected System.Windows.Forms.Panel buttonPanel;
        protected System.Windows.Forms.Button editButton;
        protected System.Windows.Forms.Button lookupButton;
        protected System.Windows.Forms.Button clearButton;
        /// <summary>
        /// Gray is only a starting value: InitializeComponent replaces it with the text box's own
        /// back colour before setting the box to White, and DisplayOnly switches back to that
        /// colour.
        /// </summary>
        Color readonlyBackColor = Color.Gray;
        private String model = String.Empty;
        private String sessionName = String.Empty;
        private String _nullText = String.Empty;
        private Boolean manyToMany = false;
        /// <summary>
        /// Starts at -1 and is passed to each new OneToManyCollection built here; ForceValue
        /// replaces it with the FKID-role attribute of the first entry when that attribute holds an
        /// int.
        /// </summary>
        private int fkId = -1;
        /// <summary>
        /// Returned by Value; only ForceValue assigns it, always together with textBox.Tag, so the
        /// two stay the same reference.
        /// </summary>
        protected Object currentValue = null;
        /// <summary>
        /// When false, the edit button is hidden while it reads "New" but still shown once it reads
        /// "Open".
        /// </summary>
        private Boolean displayNewButton = true;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// The order matters: CustomInitializeComponent sets textBox.Tag and hooks textBox events,
        /// so the designer code must create textBox first.
        /// </summary>
        public OneToOneTypeRenderer()
        {
            this.InitializeComponent();
            this.CustomInitializeComponent();
        }

        public String Model
        {
            get { return model; }
        }

        public int FKID
        {
            get { return fkId; }
        }

        public override bool Visibility
        {
            get
            {
                // When this config flag is true the renderer is visible regardless of the
                // aggregate check below.
                Boolean aggShowCreated = CMSConfigurationSettings.GetConfigBoolean("cms.aggregate.show.after.create", false);

                if (aggShowCreated)
                {
                    return true;
                }
                else
                {
                    // Hidden when this renderer's attribute is the aggregated-entity attribute of
                    // Info and that aggregated entity already has a valid ID; otherwise the base
                    // rule decides.
                    if (this.Info != null)
                    {
                        IDataDrivenAttribute aggAttribute = EntityUtil.GetAggregatedEntityAttribute(this.Info);
                        if (aggAttribute != null && aggAttribute.Model == this.attributeModel)
                        {
                            IDataDrivenInfo aggInfo = EntityUtil.GetAggregatedEntity(this.Info);
                            if (aggInfo.ID != InfoBase.INVALID_ID)
                            {
                                return false;
                            }
                        }
                    }
                    return base.Visibility;
                }
            }
            set
            {
                base.Visibility = value;
            }
        }

        public override event EventHandler ValueChanged;

        public override bool Initialise(Hashtable configAttributes)
        {
            // Fails when the base fails or when no model key is given; a false result means the
            // buttons keep their designer layout.
            if (!base.Initialise(configAttributes)) return false;

            if (!configAttributes.ContainsKey(OneToManyConstants.MODEL)) return false;
            model = configAttributes[OneToManyConstants.MODEL] as string;

            String sessionName = configAttributes.ContainsKey(OneToManyConstants.SESSION_NAME) ? (String)configAttributes[OneToManyConstants.SESSION_NAME] : OneToManyConstants.DEFAULT_SESSION_NAME;
            _nullText = configAttributes.ContainsKey(NULL_TEXT) ? (String)configAttributes[NULL_TEXT] : String.Empty;
            if (configAttributes.ContainsKey(OneToManyConstants.MANY_TO_MANY))
            {
                // Case-insensitive match against "True"; any other string, such as "yes", leaves
                // manyToMany false.
                this.manyToMany = String.Compare((string)configAttributes[OneToManyConstants.MANY_TO_MANY], Boolean.TrueString, true) == 0;
            }

            // Check to see if this is a many-to-one or lookup table only
            if (!this.manyToMany)
            {
                // Without many-to-many only New and Clear remain. With the 50-pixel buttons the
                // panel becomes 104 wide, New sits at x 0 and Clear at x 54.
                lookupButton.Visible = false;
                buttonPanel.Size = new Size(editButton.Width * 2 + 4, buttonPanel.Height);
                editButton.Location = new System.Drawing.Point(0, 0);
                clearButton.Location = new System.Drawing.Point(editButton.Location.X + editButton.Width + 4, 0);
            }
            // One-to-one with merged attributes, where the UI control is many-to-many over a model
            // other than Info's: the edit button is hidden and Clear is placed 4 pixels right of
            // Find.
            if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) &&
                attributeModel.Attributes.GetBoolean(OneToManyConstants.MERGE_ATTRIBUTES, true) &&
                attributeModel.UiControl != null &&
                attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MANY_TO_MANY) &&
                String.Compare(Convert.ToString(attributeModel.UiControl.Attributes[OneToManyConstants.MANY_TO_MANY]), Boolean.TrueString, true) == 0 && 
                attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) && this.Info != null && 
                String.Compare(Convert.ToString(attributeModel.UiControl.Attributes[OneToManyConstants.MODEL]), this.Info.ModelId, true) != 0)
            {
                editButton.Visible = false;
                buttonPanel.Size = new Size(editButton.Width * 2 + 4, buttonPanel.Height);
                clearButton.Location = new System.Drawing.Point(lookupButton.Location.X + lookupButton.Width + 4, 0);
            }
            // The same layout applies when the target model itself lists this attribute model and
            // attributes are merged.
            if (this.manyToMany && DDMdlCache.Instance.GetModel(model).AttributeModels.Contains(attributeModel) && attributeModel.Attributes.GetBoolean(OneToManyConstants.MERGE_ATTRIBUTES, true))
            {
                editButton.Visible = false;
                buttonPanel.Size = new Size(editButton.Width * 2 + 4, buttonPanel.Height);
                clearButton.Location = new System.Drawing.Point(lookupButton.Location.X + lookupButton.Width + 4, 0);
            }

            // Whether the New button may be shown when no entity is selected.
            if (configAttributes.ContainsKey(DISPLAY_NEW_BUTTON_ATRIBUTE))
            {
                displayNewButton = String.Compare(configAttributes[DISPLAY_NEW_BUTTON_ATRIBUTE] as string, Boolean.TrueString, true) == 0;
            }

            // Clear starts disabled until ForceValue receives a collection. The button names carry
            // the attribute name, e.g. "clearButton" plus the attribute model's name.
            clearButton.Enabled = false;
            clearButton.Name = string.Format("clearButton{0}", attributeModel.Name);
            editButton.Name = string.Format("editButton{0}", attributeModel.Name);
            lookupButton.Name = string.Format("lookupButton{0}", attributeModel.Name);
            return true;
        }

        public override bool HasUserFocus
        {
            get
            {
                // Only the text box counts as focus; clicking a button does not make HasUserFocus
                // true.
                return textBox.Focused;
            }
        }

        public override bool DisplayOnly
        {
            // Read from the edit button's visibility rather than the displayOnly field, so an edit
            // button hidden by Initialise or ForceValue also reads as display-only.
            get { return !editButton.Visible; }
            set
            {
                displayOnly = value;
                this.lookupButton.Visible = !value;
                // The edit button also depends on displayNewButton; a later ForceValue with an
                // "Open" value shows it again.
                this.editButton.Visible = displayNewButton && !value;
                this.clearButton.Visible = !value;
                this.buttonPanel.Visible = !value;
                // Editable mode leaves a 4-pixel gap before the button panel; display-only lets
                // the box fill the text panel.
                textBox.Size = new System.Drawing.Size(this.textPanel.Width - (value ? 0 : 4), textBox.Height);

                this.textBox.BackColor = value ? readonlyBackColor : Color.White;
            }
        }

        public override void SetValue(object value, bool notifyChanges)
        {
            // The caller's notify flag is swapped in for the duration of this call so ForceValue
            // reads it, and the finally block restores the old flag even if ForceValue throws.
            bool oldNotify = this.notifyingChanges;
            this.notifyingChanges = notifyChanges;
            try
            {
                OneToManyCollection oValue = value as OneToManyCollection;
                // A plain list is wrapped in a new collection keyed by the current fkId. Any other
                // non-collection value leaves oValue null, and ForceValue(null) only resets the
                // button text to "New".
                if (oValue == null && value is List<IDataDrivenOneToManyInfo>)
                {
                    oValue = new OneToManyCollection(fkId);
                    oValue.AddRange(value as List<IDataDrivenOneToManyInfo>);
                }
                OneToManyCollection curValue = textBox.Tag as OneToManyCollection;
                // Reference equality: the same instance that is already shown only has its text
                // refreshed, without validation or a ValueChanged event.
                if (curValue != null && curValue == oValue)
                {
                    // Same collection already shown: only refresh the displayed text.
                    this.textBox.Text = oValue.Count == 0 ? _nullText : oValue[0].ToString();
                    return;
                }
                ForceValue = oValue;
            }
            finally
            {
                this.notifyingChanges = oldNotify;
            }
        }

        public override object Value
        {
            get { return currentValue; }
            set
            {
                SetValue(value, true);
            }
        }

        public OneToManyCollection ForceValue
        {
            set
            {
                // "Open" needs at least two entries or one entry with a valid ID. For example, a
                // single entry whose ID is INVALID_ID reads "New".
                editButton.Text = (value == null || value.Count == 0 || (value.Count == 1 && value[0].ID == InfoBase.INVALID_ID)) ? "New" : "Open";
                // A null value stops here, so the text box, Tag and currentValue keep the previous
                // collection.
                if (value == null) return;
                if (string.Compare(editButton.Text, "Open", true) == 0)
                {
                    editButton.Visible = true;
                }
                else if (!displayNewButton)
                {
                    editButton.Visible = false;
                }
                // The first entry's ToString is the displayed text; an empty collection shows the
                // configured null text.
                this.textBox.Text = value.Count == 0 ? _nullText : value[0].ToString();
                this.textBox.Tag = this.currentValue = value;
                if (!(CMSConfigurationSettings.GetConfigBoolean(DataDrivenControl.MERGE_MODELS, false) && String.Compare(model, this.Info.ModelId, true) != 0))
                {
                    clearButton.Enabled = value.Count != 0;
                }
                // This assignment decides the final state: Clear is enabled exactly when the
                // button reads "Open".
                this.clearButton.Enabled = String.Compare(editButton.Text, "Open", true) == 0;


                // Label is used as the key into Info.AttributePairs; the foreign key is read only
                // from the first entry.
                if (value.Count != 0 && Info != null && !string.IsNullOrEmpty(Label))
                {
                    // Attempt to preserve the existing foreign key id for when a selected entity 
                    // gets passed in from a parent form
                    IDataDrivenAttribute attr = this.Info.AttributePairs[Label];
                    if (attr != null)
                    {
                        IDataDrivenAttribute fkAttr = EntityUtil.GetAttribute(OneToManyAttributeRoles.FKID, value[0]);
                        if (fkAttr != null && fkAttr.Value is int)
                        {
                            // The foreign key is written to both the field and the collection, so
                            // later collections built from fkId carry it.
                            fkId = value.FKId = (int)fkAttr.Value;
                        }
                    }
                }
                this.RunValidation();
                // Both the display-only field and the swapped-in notify flag must allow the event.
                if (notifyingChanges && !displayOnly && this.ValueChanged != null)
                {
                    this.ValueChanged(this, EventArgs.Empty);
                }
            }
        }

        public override object CopyValue
        {
            set
            {
                // Only a OneToManyCollection is passed through; anything else, including a list,
                // becomes an empty collection with INVALID_ID.
                Value = value is OneToManyCollection ? value :
                    new OneToManyCollection(InfoBase.INVALID_ID);
            }
        }

        public override object MinValue
        {
            set
            {
                // Not applicable to this renderer, so just ignore
            }
        }

        IDataDrivenInfo EditInfo
        {
            get
            {
                // Uses the first entry of the shown collection. When that collection is empty, a
                // new instance of the model is made and auto-populated from the parent Info.
                IDataDrivenInfo info = (textBox.Tag is OneToManyCollection && (textBox.Tag as OneToManyCollection).Count > 0) ?
                    (textBox.Tag as OneToManyCollection)[0] :
                    OneToManyListViewActions.AutoPopulate(DDMdlCache.Instance.MakeInstance(model, true), Info, false);
                // A lite entry is reloaded in full through the session by model and ID. The shown
                // collection then holds the full entity in its place, so later reads skip the
                // reload; the wait cursor covers the fetch.
                if (info is OneToManyCollection.LiteDataDrivenInfo)
                {
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    info = EntityUtil.Instance.Session.FindByPrimaryKey(info.ModelId, info.ID);
                    if (info != null && this.textBox.Tag is OneToManyCollection && (this.textBox.Tag as OneToManyCollection).Count != 0)
                    {
                        (this.textBox.Tag as OneToManyCollection).Clear();
                        (this.textBox.Tag as OneToManyCollection).Add(info);
                    }
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                }
                return info;
            }
        }

        protected override Control getValueControl()
        {
            return controlPanel;
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+F opens the lookup from the keyboard, but only while editable and while Find is
            // enabled.
            if (!DisplayOnly && e.KeyCode == Keys.F && e.Control && lookupButton.Enabled)
            {
                OnLookupClicked(this.textBox.Text);
            }
        }

        private void OnEditClicked(Object sender, EventArgs e)
        {
            DataDrivenForm frm = new DataDrivenForm();
            frm.DisplayOnly = this.displayOnly;
            // The dependency chain is set on the entity before the deep copy, so the dialog's copy
            // carries it and edits stay off the shown entity until accepted.
            IDataDrivenInfo editInfo = this.EditInfo;
            string dependencyChain = Info.DependencyChain;
            editInfo.DependencyChain = EntityUtil.AddToDependencyChain(dependencyChain, Info);
            frm.DataDrivenInfo = EntityUtil.DeepCopy<IDataDrivenInfo>(editInfo);
            frm.StartPosition = FormStartPosition.CenterScreen;

            frm.AcceptText = "OK";
            // The title reads as domain, button text and label, e.g. "Sales - New 'Owner'".
            frm.Text = string.Format("{0} - {1} '{2}'",
                CMS.Business.Domain.DomainManager.Instance.Domain,
                editButton.Text,
                ddLabel.Text);

            frm.WarnOnClose = CMSConfigurationSettings.GetConfigBoolean("cms.ddform.warnonclose", false);

            // Only Cancel discards the edit; any other result replaces the value with the dialog's
            // entity under the current fkId.
            if (frm.ShowDialog() == System.Windows.Forms.DialogResult.Cancel) return;

            ForceValue = new OneToManyCollection(fkId) { frm.DataDrivenInfo };
        }

        void OnLookupClicked(Object sender, EventArgs e)
        {
            // The button handler forwards to the string overload with empty search text.
            this.OnLookupClicked(string.Empty);
        }

        /// <summary>
        /// Finds a record of the model in the select dialog and links it as the field's one entry.
        /// </summary>
        private void OnLookupClicked(String searchText)
        {
            CMS.Ui.DataDriven.Render.Forms.OneToManySelectForm form = new CMS.Ui.DataDriven.Render.Forms.OneToManySelectForm();
            form.Attribute = this.attributeModel;
            form.Model = model;
            form.ParentInfo = this.Info;
            if (this.Info != null)
            {
                form.DependencyChain = EntityUtil.AddToDependencyChain(this.Info.DependencyChain, this.Info);
            }
            form.StartPosition = FormStartPosition.CenterScreen;
            // Both OK and a non-null selection are needed; otherwise the current value stays.
            if (form.ShowDialog() != DialogResult.OK || form.Selection == null) return;
            ForceValue = new OneToManyCollection(fkId) { form.Selection };
        }

        private void OnLookupEntity(String searchText)
        {
        }

        void OnClearClicked(Object sender, EventArgs e)
        {
            // Clear normally sets an empty collection. In the merged one-to-one, many-to-many case
            // it holds one fresh instance instead, populated from the parent Info and then
            // depopulated. The value is set through Value, so ValueChanged may fire.
            OneToManyCollection coll = new OneToManyCollection(fkId);
            if (attributeModel.Attributes.GetBoolean(OneToManyConstants.ONE_TO_ONE, false) &&
                attributeModel.Attributes.GetBoolean(OneToManyConstants.MERGE_ATTRIBUTES, true) &&
                attributeModel.UiControl != null &&
                attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MANY_TO_MANY) &&
                String.Compare(Convert.ToString(attributeModel.UiControl.Attributes[OneToManyConstants.MANY_TO_MANY]), Boolean.TrueString, true) == 0 &&
                attributeModel.UiControl.Attributes.ContainsKey(OneToManyConstants.MODEL) &&
                String.Compare(Convert.ToString(attributeModel.UiControl.Attributes[OneToManyConstants.MODEL]), this.Info.ModelId, true) != 0)
            {
                // If the model is not found, the collection stays empty.
                IDataDrivenModel mdl = DDMdlCache.Instance.GetModel(model);
                if (mdl != null)
                {
                    IDataDrivenInfo info = DDMdlCache.Instance.MakeInstance(mdl, true);
                    if (Info != null)
                    {
                        info = OneToManyListViewActions.AutoPopulate(info, Info, false);
                        info.DependencyChain = EntityUtil.AddToDependencyChain(Info.DependencyChain, Info);
                        OneToManyListViewActions.DePopulate(info,Info);
                    }
                    coll.Add(info as IDataDrivenOneToManyInfo);
                }
            }
            this.Value = coll;
        }

        private void CustomInitializeComponent()
        {
            textBox.Tag = new OneToManyCollection(InfoBase.INVALID_ID);
            this.textBox.DoubleClick += new System.EventHandler(this.OnEditClicked);
            this.textBox.KeyDown += new KeyEventHandler(this.OnKeyDown);

            if (CMSConfigurationSettings.GetConfigBoolean("cms.renderer.fix.height", false))
            {
                this.MaximumSize = new Size(ADefaultRenderer.MAX_WIDTH, this.Height);
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; child controls are released by the
            // base class.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.controlPanel = new System.Windows.Forms.Panel();
            this.buttonPanel = new System.Windows.Forms.Panel();
            this.textPanel = new System.Windows.Forms.Panel();
            this.ddLabel = new System.Windows.Forms.Label();
            this.textBox = new DevExpress.XtraEditors.TextEdit();
            this.editButton = new System.Windows.Forms.Button();
            this.lookupButton = new System.Windows.Forms.Button();
            this.clearButton = new System.Windows.Forms.Button();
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
            // textPanel
            // 
            this.textPanel.Dock = DockStyle.Fill;
            this.textPanel.Controls.Add(this.textBox);
            this.textPanel.Size = new System.Drawing.Size(100, 20);
            // 
            // textBox
            // 
            this.textBox.Location = new System.Drawing.Point(0, 0);
            this.textBox.Name = "textBox";
            this.textBox.Size = new System.Drawing.Size(this.textPanel.Width - 4, this.textBox.Height);
            this.textBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBox.TabStop = true;
            this.textBox.EditValue = "";
            this.textBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.textBox.Properties.ReadOnly = true;
            this.textBox.Properties.LookAndFeel.SkinName = CMS.Ui.Forms.LookAndFeel.SkinName;
            this.textBox.Properties.LookAndFeel.UseDefaultLookAndFeel = CMS.Ui.Forms.LookAndFeel.UseDefaultLookAndFeel;
            this.textBox.Properties.LookAndFeel.UseWindowsXPTheme = CMS.Ui.Forms.LookAndFeel.UseWindowsXPTheme;
            readonlyBackColor = this.textBox.BackColor;
            this.textBox.BackColor = Color.White;
            // 
            // buttonPanel
            // 
            this.buttonPanel.Dock = DockStyle.Right;
            this.buttonPanel.Size = new System.Drawing.Size(162, 20);
            this.buttonPanel.Controls.Add(this.editButton);
            this.buttonPanel.Controls.Add(this.lookupButton);
            this.buttonPanel.Controls.Add(this.clearButton);
            // 
            // editButton
            // 
            this.editButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.editButton.Text = "New";
            this.editButton.Location = new System.Drawing.Point(4, 0);
            this.editButton.Size = new System.Drawing.Size(50, 20);
            this.editButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.editButton.Click += new EventHandler(OnEditClicked);
            // 
            // lookupButton
            // 
            this.lookupButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lookupButton.Text = "Find";
            this.lookupButton.Location = new System.Drawing.Point(editButton.Location.X + editButton.Width + 4, 0);
            this.lookupButton.Size = new System.Drawing.Size(50, 20);
            this.lookupButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.lookupButton.Click += new EventHandler(OnLookupClicked);
            // 
            // clearButton
            // 
            this.clearButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.clearButton.Text = "Clear";
            this.clearButton.Location = new System.Drawing.Point(lookupButton.Location.X + lookupButton.Width + 4, 0);
            this.clearButton.Size = new System.Drawing.Size(50, 20);
            this.clearButton.MinimumSize = new System.Drawing.Size(50, 20);
            this.clearButton.Enabled = false;
            this.clearButton.Click += new EventHandler(OnClearClicked);
            // 
            // controlPanel
            // 
            this.controlPanel.Controls.Add(this.textPanel);
            this.controlPanel.Controls.Add(this.buttonPanel);
            this.controlPanel.Location = new System.Drawing.Point(93, 4);
            this.controlPanel.Size = new System.Drawing.Size(414, 20);
            this.controlPanel.MaximumSize = new Size(2000, 20);
            // 
            // StringTypeRenderer
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.controlPanel);
            this.Controls.Add(this.ddLabel);
            this.Name = "StringTypeRenderer";
            this.Size = new System.Drawing.Size(516, 25);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        }
}
