/*
 * Hosts a tag editor control inside a user control and adds an "Apply Tag Template" button,
 * exposing the result through ITagEditorForm. Load registers this form with a TagController. The
 * button opens a template selection dialog built on that same controller and this form. Nearly
 * every other member passes straight through to the inner tag editor control, and errors are shown
 * in a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Ui.Tag.Forms;
using CMS.Ui.Tag;

namespace CMS.Ui.DataDriven.Forms
{
    public partial class DataDrivenTagEditorPanel : UserControl, ITagEditorForm
    {
        /// <summary>
        /// Created and laid out in InitializeComponent to fill the whole panel.
        /// </summary>
        private TagEditorControl tagEditorControl1;
        /// <summary>
        /// One controller per panel, created in CustomInitializeComponent. It registers the editor
        /// in Load and is handed to the template dialog.
        /// </summary>
        private TagController _tagController;
        private System.Windows.Forms.Button _btnApplyTemplate;

        /// <summary>
        /// The designer layout must exist before CustomInitializeComponent adds the button to
        /// Controls.
        /// </summary>
        public DataDrivenTagEditorPanel()
        {
            InitializeComponent();

            CustomInitializeComponent();
        }

        #region User Control Initialisation Methods

        /// <summary>
        /// Places the button at (12, 339), near the bottom of the 443x360 panel, and wires its
        /// click handler.
        /// </summary>
        private void CustomInitializeComponent()
        {
            _tagController = new TagController();
            _btnApplyTemplate = new Button();
            Controls.Add(_btnApplyTemplate);
            _btnApplyTemplate.Location = new System.Drawing.Point(12, 339);
            _btnApplyTemplate.Name = "ApplyTagTemplateButton";
            _btnApplyTemplate.Size = new System.Drawing.Size(115, 23);
            _btnApplyTemplate.TabIndex = 1;
            _btnApplyTemplate.Text = "Apply Tag Template";
            _btnApplyTemplate.UseVisualStyleBackColor = true;
            _btnApplyTemplate.Click += _btnApplyTemplate_Click;
        }

        /// <summary>
        /// A new dialog is built on each click and receives this form as its editor.
        /// </summary>
        private void _btnApplyTemplate_Click(Object sender, EventArgs e)
        {
            TagTemplateSelectionDialog dialog = new TagTemplateSelectionDialog(_tagController, this);
            dialog.DisplayTagTemplateDialog();
        }

        #endregion

        #region ITagEditorForm Implementation

        /// <summary>
        /// Throws ArgumentNullException, with no parameter name, when the info, its model or the
        /// config dictionary is null. Otherwise it registers this editor for the info and enables
        /// the name and value text boxes.
        /// </summary>
        public void Load(IDataDrivenInfo ddInfo, Dictionary<string, string> configDict)
        {
            if (ddInfo == null ||
                ddInfo.Model == null ||
                configDict == null)
            {
                throw new ArgumentNullException();
            }
            
            //Register all the tag template sets/tags for this tag editor form
            _tagController.RegisterTagEditor(ddInfo, this);

            //Initialise the tag editor control
            tagEditorControl1.EnableNameTextBox(true);
            tagEditorControl1.EnableValueTextBox(true);
		}

        /// <summary>
        /// Reports the inner control's dirty state; this panel keeps no state of its own.
        /// </summary>
        public bool Dirty
        {
            get { return tagEditorControl1.Dirty; }
        }

        /// <summary>
        /// Returns the inner control's tags that have the given status.
        /// </summary>
        public List<ITag> GetTags(TagListViewItem.TagItemStatus status)
        {
            return tagEditorControl1.GetTags(status);
        }

        public void ValidateTags()
        {
            tagEditorControl1.ValidateTags();
        }

        public void SetTagStatus(TagListViewItem.TagItemStatus status)
        {
            tagEditorControl1.SetTagStatus(status);
        }

        public void EnableAddButton(bool enable)
        {
            tagEditorControl1.EnableAddButton(enable);
        }

        public void EnableRemoveButton(bool enable)
        {
            tagEditorControl1.EnableRemoveButton(enable);
        }

        public string NameText
        {
            get
            {
                return tagEditorControl1.NameText;
            }
            set
            {
                tagEditorControl1.NameText = value;
            }
        }

        public string ValueText
        {
            get
            {
                return tagEditorControl1.ValueText;
            }
            set
            {
                tagEditorControl1.ValueText = value;
            }
        }

        /// <summary>
        /// Adds the tag to the inner control with the given status.
        /// </summary>
        public void AddTag(ITag tag, TagListViewItem.TagItemStatus status)
        {
            tagEditorControl1.AddTag(tag, status);
        }

        public TagListViewItem GetSelectedTagItem()
        {
            return tagEditorControl1.GetSelectedTagItem();
        }

        /// <summary>
        /// Shows errors modally, with the current domain name as the caption.
        /// </summary>
        public void DisplayError(string errorMessage)
        {
            MessageBox.Show(errorMessage, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
        #endregion
    }
}
