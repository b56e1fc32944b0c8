/*
 * A user control for managing tag templates grouped by category, with a tag editor for the
 * selected template. The selection cascades: LoadData fills the category combo and selects the
 * first entry, which triggers OnTemplateCategoryChanged. That handler fills the template combo and
 * selects its first entry, which triggers OnTemplateChanged, and that handler loads the template's
 * tags into the editor. The add and remove buttons change templates and categories through
 * TagMgmtSession.Session and then update the combos. Every handler catches and logs its
 * exceptions, so a failed server call leaves the UI as it was.
 */
namespace CMS.Ui.Tag.Forms
{
    using System;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using CMS.Business.Diary;
	using CMS.Business.Domain;
	using CMS.Business.Util;
    using CMS.Tag;

    using CMS.Ui.Forms.Util;

    public class TagTemplateControl : System.Windows.Forms.UserControl
    {
        private Button _addButton;

        private ComboBox _userListCombo;

		private TagEditorControl _tagEditorControl;

        /// <summary>
        /// Returns null when no template is selected, for example when the chosen category has
        /// none.
        /// </summary>
        public ITagTemplate SelectedTemplate
        {
            get
            {
                if (_userListCombo.SelectedItem == null)
                {
                    return null;
                }
                else
                {
                    return ((TagTemplateComboItem)_userListCombo.SelectedItem).Template; 
                }
            }
        }

        public TagEditorControl TagEditor
        {
            get{return _tagEditorControl;}
        }

        private GroupBox _tagEditorGroupBox;

        private System.ComponentModel.IContainer components = null;
        private Button _removeButton;
        private Label _lblCategory;
        private ComboBox _cboCategory;
        private Button _btnAddCategory;


        /// <summary>
        /// Wraps a template so the combo shows its Name through ToString; a null template shows as
        /// an empty string.
        /// </summary>
        private class TagTemplateComboItem
        {
            public ITagTemplate Template;
            public TagTemplateComboItem(ITagTemplate template)
            {
                Template = template;
            }
            public override string ToString()
            {
                if (Template == null)
                {
                    return string.Empty;
                }
                return Template.Name;
            }
        }

        /// <summary>
        /// Wraps a category in the same way, so the category combo displays Category.Name.
        /// </summary>
        private class TagTemplateCategoryItem
        {
            public ITagTemplateCategory Category;
            public TagTemplateCategoryItem(ITagTemplateCategory templateCategory)
            {
                Category = templateCategory;
            }
            public override string ToString()
            {
                if (Category == null)
                {
                    return string.Empty;
                }
                return Category.Name;
            }
        }

        public TagTemplateControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent because it wires handlers onto controls created
            // there; it also gives the tag editor a reference back to this control.
            CustomInitializeComponent();
        }

		private void OnTemplateChanged(object sender, System.EventArgs e)
		{
			try
			{
                TagTemplateComboItem item = _userListCombo.SelectedItem as TagTemplateComboItem;
				if (item == null)
				{
                    return;
				}
				// The text boxes may have been disabled by an empty category or by removing the
				// last template, so they are turned back on here.
				this._tagEditorControl.EnableNameTextBox(true);
				this._tagEditorControl.EnableValueTextBox(true);

                IList<ITag> tags = TagMgmtSession.Session.GetTags(item.Template);
				// Clearing first stops tags from the previously selected template from piling up;
				// the loaded tags are marked Existing.
				this._tagEditorControl.ClearTags();
				foreach (ITag tag in tags)
				{
                    _tagEditorControl.AddTag(tag, TagListViewItem.TagItemStatus.Existing);
				}
			}
			catch (System.Exception ex)
			{
                CMSLogger.Logger.Error(ex);
			}
		}

        private void OnAddTemplateButtonClick(object sender, System.EventArgs e)
        {
			try
			{
                TagTemplateCategoryItem templateCatItem = _cboCategory.SelectedItem as TagTemplateCategoryItem;
                SingleInputForm inputForm = new SingleInputForm();
                inputForm.Text = DomainManager.Instance.Domain;
				inputForm.MultiLine = false;
				// Template names are limited to 30 characters and trimmed before creation.
				inputForm.MaxLength = 30;
                inputForm.Title = "Add a new Tag Template list";
                inputForm.Description = "Enter the name of the new Tag Template list you would like to create.";
				if (inputForm.ShowDialog() == DialogResult.OK)
				{
                    string name = inputForm.Value.Trim();
                    // The new template belongs to the category selected in the category combo.
                    ITagTemplate template = TagMgmtSession.Session.CreateTemplate(new TagTemplate(inputForm.Value.Trim(), templateCatItem.Category.ID));
                    int ndx = _userListCombo.Items.Add(new TagTemplateComboItem(template));
                    // When the new item is the only one, resetting to -1 first makes the next
                    // assignment an actual index change, so SelectedIndexChanged fires and the new
                    // template's tags are loaded.
                    if (_userListCombo.Items.Count == 1)
                    {
                        _userListCombo.SelectedIndex = -1;
                    }
                    _userListCombo.SelectedIndex = ndx;
                    // A template now exists, so removing is possible again.
                    _removeButton.Enabled = true;
				}
			}
			catch (System.Exception ex)
			{
				CMSLogger.Logger.Error(ex);
			}
        }

        void OnTemplateCategoryChanged(object sender, System.EventArgs e)
        {
            try
            {
                TagTemplateCategoryItem templateCatItem = _cboCategory.SelectedItem as TagTemplateCategoryItem;
                if (templateCatItem == null)
                {
                    return;
                }
                IList<ITagTemplate> templateList = TagMgmtSession.Session.GetTagTemplates(templateCatItem.Category.ID);
                // After Clear the selected index is -1, so setting it to 0 below counts as a
                // change and loads the first template's tags.
                _userListCombo.Items.Clear();
                foreach (ITagTemplate template in templateList)
                {
                    _userListCombo.Items.Add(new TagTemplateComboItem(template));
                }
                if (_userListCombo.Items.Count > 0)
                {
                    _userListCombo.SelectedIndex = 0;
                }
                else
                {
                    // An empty category leaves nothing to edit, so the editor is cleared and its
                    // inputs disabled.
                    _tagEditorControl.ClearTags();
                    _tagEditorControl.EnableNameTextBox(false);
                    _tagEditorControl.EnableValueTextBox(false);
                }
            }
            catch (System.Exception ex)
            {
				CMSLogger.Logger.Error(ex);
            }
        }

        private void OnRemoveTemplate(object sender, System.EventArgs e)
        {
            try
            {
                TagTemplateComboItem item = _userListCombo.SelectedItem as TagTemplateComboItem;
                if (item == null)
                {
                    return;
                }
                // Nothing is removed unless the user answers Yes.
                if (MessageBox.Show(this, 
                    string.Format("Are you sure you want to remove the '{0}' tag template?", item.Template.Name),
                    DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    // The template is deleted on the server before the UI changes, so a failure
                    // here leaves the combo and editor untouched.
                    TagMgmtSession.Session.RemoveTagTemplate(item.Template.ID);
                    TagEditor.ClearTags();
                    _userListCombo.Items.Remove(_userListCombo.SelectedItem);
                    if (_userListCombo.Items.Count > 0)
                    {
                        // Selecting the first remaining template loads its tags into the
                        // now-cleared editor.
                        _userListCombo.SelectedIndex = 0;
                    }
                    else
                    {
                        // With no templates left, every editing control is disabled until a
                        // template is added again.
                        TagEditor.EnableNameTextBox(false);
                        TagEditor.EnableValueTextBox(false);
                        _removeButton.Enabled = false;
                        EnableAddButton(false);

                        TagEditor.EnableRemoveButton(false);
                    }
                }
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        void OnAddCategoryClick(object sender, System.EventArgs e)
        {
            try
            {
                SingleInputForm inputForm = new SingleInputForm();
                inputForm.Description = "This dialog allows you to add a Tag Template Category";
                inputForm.Title = "Add Tag Template Category";
                inputForm.Text = DomainManager.Instance.Domain;
                if (inputForm.ShowDialog() == DialogResult.OK)
                {
                    string name = inputForm.Value;
                    ITagTemplateCategory templateCategory = new TagTemplateCategory(name);
                    templateCategory = TagMgmtSession.Session.CreateTemplateCategory(templateCategory);
                    // The new category is appended but not selected, so the template list does not
                    // change until the user picks it.
                    _cboCategory.Items.Add(new TagTemplateCategoryItem(templateCategory));
                }
            }
            catch (System.Exception ex)
            {
                CMSLogger.Logger.Error(ex);
            }
        }

        private void CustomInitializeComponent()
        {
			_tagEditorControl.TemplateControl = this;
            _cboCategory.SelectedIndexChanged += new EventHandler(OnTemplateCategoryChanged);
            _userListCombo.SelectedIndexChanged += new EventHandler(OnTemplateChanged);
            _addButton.Click += new System.EventHandler(this.OnAddTemplateButtonClick);
            _removeButton.Click += new EventHandler(OnRemoveTemplate);
            _btnAddCategory.Click += new EventHandler(OnAddCategoryClick);
        }

        /// <summary>
        /// Passes straight through to the embedded tag editor.
        /// </summary>
        public void EnableAddButton(bool enable)
        {
            _tagEditorControl.EnableAddButton(enable);
        }

        /// <summary>
        /// Appends categories without clearing the combo first, so each call adds the full list
        /// again.
        /// </summary>
        public void LoadData()
        {
            List<ITagTemplateCategory> templateCatList = TagMgmtSession.Session.GetTagTemplateCategories();
            foreach (ITagTemplateCategory templateCat in templateCatList)
            {
                _cboCategory.Items.Add(new TagTemplateCategoryItem(templateCat));
            }
            if (_cboCategory.Items.Count > 0)
            {
                // Selecting the first category starts the cascade that loads its templates and
                // their tags.
                _cboCategory.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose, not from a finalizer.
            if ( disposing )
            {
                if ( components != null )
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _addButton = new System.Windows.Forms.Button();
            _userListCombo = new System.Windows.Forms.ComboBox();
            _tagEditorControl = new CMS.Ui.Tag.Forms.TagEditorControl();
            _tagEditorGroupBox = new System.Windows.Forms.GroupBox();
            _removeButton = new System.Windows.Forms.Button();
            _lblCategory = new System.Windows.Forms.Label();
            _cboCategory = new System.Windows.Forms.ComboBox();
            _btnAddCategory = new System.Windows.Forms.Button();
            _tagEditorGroupBox.SuspendLayout();
            this.SuspendLayout();
            //
            // _addButton
            //
            _addButton.Location = new System.Drawing.Point(294, 41);
            _addButton.Name = "_addButton";
            _addButton.Size = new System.Drawing.Size(70, 23);
            _addButton.TabIndex = 4;
            _addButton.Text = "Add";
            _addButton.UseVisualStyleBackColor = true;
            //
            // _userListCombo
            //
            _userListCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _userListCombo.FormattingEnabled = true;
            _userListCombo.Location = new System.Drawing.Point(8, 43);
            _userListCombo.Name = "_userListCombo";
            _userListCombo.Size = new System.Drawing.Size(280, 21);
            _userListCombo.TabIndex = 8;

            //
            // _tagEditorControl
            //
            _tagEditorControl.Location = new System.Drawing.Point(6, 19);
            _tagEditorControl.Name = "_tagEditorControl";
            _tagEditorControl.NameText = "";
            _tagEditorControl.Size = new System.Drawing.Size(413, 338);
            _tagEditorControl.TabIndex = 9;
            _tagEditorControl.ValueText = "";

            _tagEditorGroupBox.Controls.Add(_tagEditorControl);
            _tagEditorGroupBox.Location = new System.Drawing.Point(8, 70);
            _tagEditorGroupBox.Name = "_tagEditorGroupBox";
            _tagEditorGroupBox.Size = new System.Drawing.Size(433, 362);
            _tagEditorGroupBox.TabIndex = 10;
            _tagEditorGroupBox.TabStop = false;
            _tagEditorGroupBox.Text = "Tag Editor";
            //
            // _removeButton
            //
            _removeButton.Location = new System.Drawing.Point(371, 41);
            _removeButton.Name = "_removeButton";
            _removeButton.Size = new System.Drawing.Size(70, 23);
            _removeButton.TabIndex = 4;
            _removeButton.Text = "Remove";
            _removeButton.UseVisualStyleBackColor = true;
            //
            // _lblCategory
            //
            _lblCategory.AutoSize = true;
            _lblCategory.Location = new System.Drawing.Point(5, 15);
            _lblCategory.Name = "_lblCategory";
            _lblCategory.Size = new System.Drawing.Size(49, 13);
            _lblCategory.TabIndex = 11;
            _lblCategory.Text = "Category";
            //
            // _cboCategory
            //
            _cboCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            _cboCategory.FormattingEnabled = true;
            _cboCategory.Location = new System.Drawing.Point(60, 12);
            _cboCategory.Name = "_cboCategory";
            _cboCategory.Size = new System.Drawing.Size(228, 21);
            _cboCategory.TabIndex = 12;
            //
            // _btnAddCategory
            //
            _btnAddCategory.Location = new System.Drawing.Point(294, 10);
            _btnAddCategory.Name = "_btnAddCategory";
            _btnAddCategory.Size = new System.Drawing.Size(147, 23);
            _btnAddCategory.TabIndex = 13;
            _btnAddCategory.Text = "Add Category";
            _btnAddCategory.UseVisualStyleBackColor = true;
            //
            // TagTemplateControl
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(_btnAddCategory);
            this.Controls.Add(_cboCategory);
            this.Controls.Add(_lblCategory);
            this.Controls.Add(_tagEditorGroupBox);
            this.Controls.Add(_userListCombo);
            this.Controls.Add(_removeButton);
            this.Controls.Add(_addButton);
            this.Name = "TagTemplateControl";
            this.Size = new System.Drawing.Size(448, 437);
            _tagEditorGroupBox.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
		#endregion
	}

}
