/*
 * Shows a dialog where the user picks an existing data-driven model as a template and names a new
 * one: either a case model, identified by category and instance, or a generic table model,
 * identified by a name. OnLoad fills the type combo with "Matter" and "Table" and selects the
 * first entry. That runs OnTypeSelected, which refills the template combo from DDMdlCache,
 * switches which inputs are visible and re-runs validation. The models dictionary maps combo keys
 * to models and is shared by both listings. OnTextChanged enables Continue only when a template is
 * chosen, the required names are filled and no cached model already uses them. After an OK result,
 * callers read Category, Instance, OtherName, ModelId and IsMatter.
 */
#region

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Mask;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

#endregion

namespace CMS.Ui.Forms.DataDriven
{
    public class NewFormForm : CMSForm
    {
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Stored name of the blank template; ToDisplayname shows "_blank" as "[Blank Model]" in
        /// the combo, and ToModelname maps the display text back.
        /// </summary>
        private const string BlankModelName = "_blank";
        private const string BlankModelDisplayName = "[Blank Model]";
        /// <summary>
        /// Combo key to model, filled by both listing methods; entries are only added, never
        /// cleared, so a key keeps the first model registered under it.
        /// </summary>
        private Dictionary<string, IDataDrivenModel> models = new Dictionary<string, IDataDrivenModel>();
        private Panel bottomPanel;
        private Button acceptButton;
        private Button cancelButton;
        private Panel fillPanel;
        private TextEdit instanceText;
        private TextEdit categoryText;
        private TextEdit modelNameText;
        private ComboBoxEdit modelComboBox;
        private ComboBoxEdit typeComboBox;
        private Label matterInstanceLabel;
        private Label cloneLabel;
        private Label typeLabel;
        private Label matterCategoryLabel;
        private Label modelNameLabel;
        public string Category => categoryText.Text.Trim();
        public string Instance => instanceText.Text.Trim();
        public string OtherName => ToModelname(modelNameText.Text.Trim());
        /// <summary>
        /// An empty selection (the leading blank item) yields an empty id; otherwise the combo text
        /// is mapped back through ToModelname and looked up in models.
        /// </summary>
        public string ModelId => string.IsNullOrWhiteSpace(modelComboBox.SelectedItem.ToString()) ? string.Empty : models[ToModelname(modelComboBox.SelectedItem.ToString())].ID;
        public bool IsMatter => typeComboBox.Text == "Matter";
        private string ToModelname(string name)
        {
            return name.Replace(BlankModelDisplayName, BlankModelName);
        }

        private string ToDisplayname(string name) 
        {
            return name.Replace(BlankModelName, BlankModelDisplayName);
        } 

        public NewFormForm()
        {
            InitializeComponent();
            CustomInitializeComponent();
        }
        /// <summary>
        /// Runs after the designer code: it wires handlers, fills the "{0}" placeholders from
        /// DomainManager, and leaves Continue disabled until OnTextChanged approves the input.
        /// </summary>
        private void CustomInitializeComponent()
        {
            modelComboBox.SelectedIndexChanged += OnModelSelected;
            typeComboBox.SelectedIndexChanged += OnTypeSelected; 
            matterCategoryLabel.Text = string.Format("{0} Category", DomainManager.Instance.CaseSingular);
            matterInstanceLabel.Text = string.Format("{0} Instance", DomainManager.Instance.CaseSingular);
            Text = string.Format(Text, DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular);
            categoryText.TextChanged += OnTextChanged;
            instanceText.TextChanged += OnTextChanged;
            modelNameText.TextChanged += OnTextChanged;
            acceptButton.Enabled = false;
            modelComboBox.Focus();
        }

        /// <summary>
        /// Swaps the template list and the name inputs: "Matter" shows category and instance,
        /// anything else shows the single name box placed at the same spot.
        /// </summary>
        private void OnTypeSelected(object sender, EventArgs e)
        {
            if (typeComboBox.SelectedItem as string == "Matter")
            {
                // Matter
                SetModelComboBoxToMatters();
                matterCategoryLabel.Visible = matterInstanceLabel.Visible = categoryText.Visible = instanceText.Visible = true;
                modelNameLabel.Visible = modelNameText.Visible = false;
            }
            else
            {
                // Table
                SetModelComboBoxToOthers();
                matterCategoryLabel.Visible = matterInstanceLabel.Visible = categoryText.Visible = instanceText.Visible = false;
                modelNameLabel.Visible = modelNameText.Visible = true;
            }
            // Validation is re-run because the visible inputs and the template list have just
            // changed.
            OnTextChanged(sender, e);
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Focus is requested again once the form is visible, since the earlier Focus call runs
            // before the form is shown.
            modelComboBox.Select();
        }

        /// <summary>
        /// Recomputes whether Continue is enabled and flags a name clash; it is wired to all three
        /// text boxes and is also called after a type change.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            var exists = false;
            if (IsMatter)
            {
                // clone for matter
                exists = DDMdlCache.Instance.GetModelByCategoryAndInstance(Category, Instance) != null;
                acceptButton.Enabled = (!string.IsNullOrWhiteSpace(modelComboBox.SelectedItem.ToString()) &&
                                        !string.IsNullOrWhiteSpace(categoryText.Text.Trim()) &&
                                        !string.IsNullOrWhiteSpace(instanceText.Text.Trim()) &&
                                        !exists);
            }
            else
            {
                // clone for other
                exists = DDMdlCache.Instance.GetModelByName(OtherName) != null || DDMdlCache.Instance.GetModelById(OtherName) != null;
                // A table name is rejected if any cached model already uses it either as a name or
                // as an id.
                acceptButton.Enabled = (!string.IsNullOrWhiteSpace(modelComboBox.SelectedItem.ToString()) &&
                                        !string.IsNullOrWhiteSpace(modelNameText.Text.Trim()) && !exists);
            }
           
            if (exists)
            {
                // All three boxes are coloured, including hidden ones, so the colour stays
                // consistent when the type is switched.
                instanceText.BackColor = categoryText.BackColor = modelNameText.BackColor = Color.Salmon;
                return;
            }
            instanceText.BackColor = categoryText.BackColor = modelNameText.BackColor = Color.White;
            
        }

        /// <summary>
        /// For case templates, copies the template's category into the form; the instance is always
        /// cleared. Keys not found in models leave the inputs unchanged.
        /// </summary>
        private void OnModelSelected(object sender, EventArgs e)
        {
            var key = modelComboBox.SelectedItem as string;
            if (string.IsNullOrWhiteSpace(key) || !models.ContainsKey(key))
            {
                if (string.IsNullOrWhiteSpace(key))
                {
                    // Choosing the blank leading entry means no template, so Continue is turned
                    // off.
                    acceptButton.Enabled = false;
                }
                return;
            }
            if (IsMatter)
            {
                // A model under a matter key that is not a case model is ignored.
                if (!(models[key] is IDataDrivenCaseModel model))
                {
                    return;
                }

                categoryText.Text = model.Category;
                // DO NOT USE INSTANCE. You should never clone an instance name
                instanceText.Text = string.Empty;
            }
            else
            {
                var dataModel = models[key];
                if (dataModel == null)
                {
                    return;
                }
            }

        } 

        private void OnAcceptClicked(object sender, EventArgs e)
        {
            // The owner reads the entered values only after this OK result.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnCancelClicked(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            SetModelComboBoxToMatters();
            
            typeComboBox.Properties.Items.AddRange(new List<string>()
                                                                {
                                                                    "Matter", 
                                                                    "Table"
                                                                });
            // Because the list is sorted, index 0 is "Matter"; setting it raises
            // SelectedIndexChanged and so OnTypeSelected.
            typeComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Lists every non-obsolete case model as "Category - Instance", for example category
        /// "Claims" and instance "Auto" become "Claims - Auto", after a leading empty item.
        /// </summary>
        private void SetModelComboBoxToMatters()
        {
            modelComboBox.Properties.Items.Clear();
            var allModels = DDMdlCache.Instance.GetModels(true);
            

            modelComboBox.Properties.Items.Add(string.Empty);
            foreach (var model in allModels.Values)
            {
                if (model is IDataDrivenCaseModel && !model.Obsolete)
                {
                    var modelKey = string.Format("{0} - {1}", (model as IDataDrivenCaseModel).Category, (model as IDataDrivenCaseModel).Instance);
                    if (!models.ContainsKey(modelKey))
                    {
                        models[modelKey] = model as IDataDrivenCaseModel;
                    }

                    if (!modelComboBox.Properties.Items.Contains(modelKey))
                    {
                        modelComboBox.Properties.Items.Add(modelKey);
                    }
                }
            }
            if (modelComboBox.Properties.Items.Count != 0)
            {
                // Selects the leading empty item, so no template is chosen and Continue stays
                // disabled until the user picks one.
                modelComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Lists generic one-to-many models that have a name and at least one attribute model,
        /// excluding names in KnownDataDrivenEntities.ALL and BASE (compared case-insensitively).
        /// </summary>
        private void SetModelComboBoxToOthers()
        {
            modelComboBox.Properties.Items.Clear();
            var allModels = DDMdlCache.Instance.GetModels(true);

            modelComboBox.Properties.Items.Add(string.Empty);
            foreach (var model in allModels.Values.Where(m => m.ModelName != null && m is DataDrivenGenericOneToManyModel && m.ModelName != null && m.AttributeModels.Count > 0
                && !KnownDataDrivenEntities.ALL.Contains(m.ModelName) && string.Compare(m.ModelName,KnownDataDrivenEntities.BASE, true) != 0))
            {
                var modelKey = string.Format("{0}", model.ModelName);
                if (!models.ContainsKey(modelKey))
                {
                    models[modelKey] = model;
                }

                if (!modelComboBox.Properties.Items.Contains(modelKey))
                {
                    // The combo shows the display form, so "_blank" appears as "[Blank Model]".
                    modelComboBox.Properties.Items.Add(ToDisplayname(modelKey));
                }
            }

            if (modelComboBox.Properties.Items.Count > 0)
                modelComboBox.SelectedIndex = 0;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: category and instance masks need at least three characters that start
        /// and end with a word character, such as "A-B"; the name mask needs a word character
        /// followed by at least one word or space character.
        /// </summary>
        private void InitializeComponent()
        { 
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.acceptButton = new System.Windows.Forms.Button();
            this.cancelButton = new System.Windows.Forms.Button();
            this.fillPanel = new System.Windows.Forms.Panel();
            this.instanceText = new DevExpress.XtraEditors.TextEdit();
            this.categoryText = new DevExpress.XtraEditors.TextEdit();
            this.modelNameText = new DevExpress.XtraEditors.TextEdit();
            this.modelComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.typeComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            this.matterInstanceLabel = new System.Windows.Forms.Label();
            this.cloneLabel = new System.Windows.Forms.Label();
            this.typeLabel = new System.Windows.Forms.Label();
            this.matterCategoryLabel = new System.Windows.Forms.Label();
            this.modelNameLabel = new System.Windows.Forms.Label();
            this.bottomPanel.SuspendLayout();
            this.fillPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // bottomPanel
            // 
            this.bottomPanel.Controls.Add(this.acceptButton);
            this.bottomPanel.Controls.Add(this.cancelButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.bottomPanel.Location = new System.Drawing.Point(0, 96);
            this.bottomPanel.Name = "bottomPanel";
            this.bottomPanel.Size = new System.Drawing.Size(594, 34);
            this.bottomPanel.TabIndex = 0;
            // 
            // acceptButton
            // 
            this.acceptButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.acceptButton.Location = new System.Drawing.Point(427, 4);
            this.acceptButton.Name = "acceptButton";
            this.acceptButton.Size = new System.Drawing.Size(75, 23);
            this.acceptButton.TabIndex = 0;
            this.acceptButton.Text = "Continue";
            this.acceptButton.UseVisualStyleBackColor = true;
            this.acceptButton.Click += new System.EventHandler(this.OnAcceptClicked);
            // 
            // cancelButton
            // 
            this.cancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(508, 4);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.OnCancelClicked);
            // 
            // fillPanel
            // 
            this.fillPanel.Controls.Add(this.instanceText);
            this.fillPanel.Controls.Add(this.categoryText);
            this.fillPanel.Controls.Add(this.modelComboBox);
            this.fillPanel.Controls.Add(this.matterInstanceLabel);
            this.fillPanel.Controls.Add(this.cloneLabel);
            this.fillPanel.Controls.Add(this.matterCategoryLabel);
            this.fillPanel.Controls.Add(this.typeComboBox);
            this.fillPanel.Controls.Add(this.typeLabel);
            this.fillPanel.Controls.Add(this.modelNameText);
            this.fillPanel.Controls.Add(this.modelNameLabel);
            this.fillPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fillPanel.Location = new System.Drawing.Point(0, 0);
            this.fillPanel.Name = "fillPanel";
            this.fillPanel.Size = new System.Drawing.Size(594, 96);
            this.fillPanel.TabIndex = 1;
            // 
            // instanceText
            // 
            this.instanceText.Location = new System.Drawing.Point(412, 66);
            this.instanceText.Name = "instanceText";
            this.instanceText.Size = new System.Drawing.Size(170, 20);
            this.instanceText.TabIndex = 3;
            this.instanceText.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.instanceText.Properties.Mask.EditMask = "\\w(\\w|\\s|-)+\\w";
            this.instanceText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.instanceText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.instanceText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // categoryText
            // 
            this.categoryText.Location = new System.Drawing.Point(129, 66);
            this.categoryText.Name = "categoryText";
            this.categoryText.Size = new System.Drawing.Size(170, 20);
            this.categoryText.TabIndex = 2;
            this.categoryText.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.categoryText.Properties.Mask.EditMask = "\\w(\\w|\\s|-)+\\w";
            this.categoryText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.categoryText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.categoryText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // modelNameText
            // 
            this.modelNameText.Location = new System.Drawing.Point(129, 66);
            this.modelNameText.Name = "modelNameText";
            this.modelNameText.Size = new System.Drawing.Size(453, 20);
            this.modelNameText.TabIndex = 2;
            this.modelNameText.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.modelNameText.Properties.Mask.EditMask = "\\w(\\w|\\s)+";
            this.modelNameText.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.modelNameText.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.modelNameText.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.modelNameText.Visible = false;
            // 
            // modelComboBox
            // 
            this.modelComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.modelComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.modelComboBox.Location = new System.Drawing.Point(129, 39);
            this.modelComboBox.Name = "modelComboBox";
            this.modelComboBox.Size = new System.Drawing.Size(453, 21);
            this.modelComboBox.Properties.Sorted = true;
            this.modelComboBox.TabIndex = 1;
            this.modelComboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.modelComboBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.modelComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.modelComboBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;

            // 
            // typeComboBox
            // 
            this.typeComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.typeComboBox.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.typeComboBox.Location = new System.Drawing.Point(129, 12);
            this.typeComboBox.Name = "typeComboBox";
            this.typeComboBox.Size = new System.Drawing.Size(453, 21);
            this.typeComboBox.Properties.Sorted = true;
            this.typeComboBox.TabIndex = 1;
            this.typeComboBox.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.None;
            this.typeComboBox.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.typeComboBox.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.typeComboBox.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            // 
            // matterInstanceLabel
            // 
            this.matterInstanceLabel.Location = new System.Drawing.Point(305, 63);
            this.matterInstanceLabel.Name = "matterInstanceLabel";
            this.matterInstanceLabel.Size = new System.Drawing.Size(82, 23);
            this.matterInstanceLabel.TabIndex = 2;
            this.matterInstanceLabel.Text = "{0} Instance";
            this.matterInstanceLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cloneLabel
            // 
            this.cloneLabel.Location = new System.Drawing.Point(12, 36);
            this.cloneLabel.Name = "cloneLabel";
            this.cloneLabel.Size = new System.Drawing.Size(73, 23);
            this.cloneLabel.TabIndex = 0;
            this.cloneLabel.Text = "Template";
            this.cloneLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // typeLabel
            // 
            this.typeLabel.Location = new System.Drawing.Point(12, 9);
            this.typeLabel.Name = "cloneLabel";
            this.typeLabel.Size = new System.Drawing.Size(73, 23);
            this.typeLabel.TabIndex = 0;
            this.typeLabel.Text = "Type";
            this.typeLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // matterCategoryLabel
            // 
            this.matterCategoryLabel.Location = new System.Drawing.Point(12, 63);
            this.matterCategoryLabel.Name = "matterCategoryLabel";
            this.matterCategoryLabel.Size = new System.Drawing.Size(111, 23);
            this.matterCategoryLabel.TabIndex = 0;
            this.matterCategoryLabel.Text = "{0} Category";
            this.matterCategoryLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // modelNameLabel
            // 
            this.modelNameLabel.Location = new System.Drawing.Point(12, 61);
            this.modelNameLabel.Name = "modelNameLabel";
            this.modelNameLabel.Size = new System.Drawing.Size(111, 23);
            this.modelNameLabel.TabIndex = 0;
            this.modelNameLabel.Text = "Name";
            this.modelNameLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.modelNameLabel.Visible = false;
            // 
            // NewMatterForm
            // 
            this.AcceptButton = this.acceptButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.cancelButton;
            this.ClientSize = new System.Drawing.Size(594, 130);
            this.Controls.Add(this.fillPanel);
            this.Controls.Add(this.bottomPanel);
            this.Name = "NewMatterForm";
            this.Text = "{0} - New Form";
            this.bottomPanel.ResumeLayout(false);
            this.fillPanel.ResumeLayout(false);
            this.fillPanel.PerformLayout();
            this.ResumeLayout(false);

        }
    }
 
}
