/*
 * Hosts a TagEditorControl in a titled dialog and exposes it to a controller through
 * ITagEditorForm, with each accessor passing straight through to the control. The controller
 * receives the OK click and the closing event together with the form itself, so it reads tags and
 * Dirty from here and decides what to save. Apply Tag Template opens a TagTemplateSelectionDialog,
 * whose chosen tags also reach the editor through the controller. In read-only mode OK, the text
 * boxes, the template button and the list are disabled, while Cancel stays usable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using CMS.Business;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Ui.Controls.Dialog;

namespace CMS.Ui.Tag.Forms
{
    public partial class TagEditorForm : CMSTitleForm, ITagEditorForm
    {
        private ITagController _controller = null;

        private Boolean _readOnly = false;

        /// <summary>
        /// The controller and mode are stored before the setup calls, because
        /// CustomInitializeComponent reads _readOnly.
        /// </summary>
        public TagEditorForm(
            ITagController tagController,
            Boolean readOnly)
            : base()
        {
            _controller = tagController;
            _readOnly = readOnly;

            InitializeComponent();
            CustomInitializeComponent();
        }

        /// <summary>
        /// CancelButton maps the Escape key to the third button. In the editable branch only the
        /// text boxes are enabled; Add stays disabled until a name is typed.
        /// </summary>
        private void CustomInitializeComponent()
        {
            Text = DomainManager.Instance.Domain + " - Tag Editor";

            buttonControl.SetButton2("OK");
            buttonControl.SetButton3("Cancel");
            this.CancelButton = buttonControl.GetButton3();
            titlePanel.Title = "Tag Editor";
            titlePanel.Description = "Add, remove and modify custom tags associated with the selected object here. You can then search for the object using tag:<tag value>";

            buttonControl.SetButton2ClickHandler(acceptButton_Click);

            _tagControl.AddClicked += new EventHandler(OnAddButtonClicked);
            _tagControl.RemoveClicked += new EventHandler(OnRemoveButtonClicked);
            _tagControl.ValueChanged += new EventHandler(OnValueTextChanged);
            _tagControl.SelectedTagChanged += new EventHandler(OnSelectedTagChanged);
            _tagControl.TagItemTextChanged += new EventHandler(OnTagTextChanged);

            if (_readOnly == true)
            {
                buttonControl.GetButton2().Enabled = false;
                buttonControl.GetButton3().Enabled = true;

                _tagControl.EnableNameTextBox(false);
                _tagControl.EnableValueTextBox(false);
                _btnApplyTemplate.Enabled = false;
                _tagControl.EnableTagList(false);
            }
            else
            {
                _tagControl.EnableNameTextBox(true);
                _tagControl.EnableValueTextBox(true);
            }
        }

        /// <summary>
        /// Only informs the controller; the form does not close itself here.
        /// </summary>
        private void acceptButton_Click(object sender, EventArgs e)
        {
            _controller.OkButtonClicked(this);
        }

        #region Event Handlers

        /// <summary>
        /// This is the callback method for the tag list of the TagEditor control.
        /// </summary>
        private void OnSelectedTagChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is the callback method for the add button of the TagEditor control.
        /// </summary>
        private void OnAddButtonClicked(object sender, EventArgs e)
        {
        }


        /// <summary>
        /// This is the callback method for the remove button of the TagEditor control.
        /// </summary>
        private void OnRemoveButtonClicked(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is the callback method for the value text box of the TagEditor control.
        /// </summary>
        private void OnValueTextChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// This is the callback method for the tag list of the TagEditor control.
        /// </summary>
        private void OnTagTextChanged(object sender, EventArgs e)
        {
        }
        #endregion Event Handlers

        /// <summary>
        /// When the dialog closes alert the controller that we need to save changes if necessary.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // The same CancelEventArgs instance is handed over, so any Cancel value the controller
            // sets applies to this close.
            _controller.OnClosing(e, this);
        }

        #region ITagEditorForm Accessors

        public bool Dirty
        {
            get { return _tagControl.Dirty;  }
        }

        public List<ITag> GetTags(TagListViewItem.TagItemStatus status)
        {
            return _tagControl.GetTags(status);
        }



        public void ValidateTags()
        {
            _tagControl.ValidateTags();
        }

        public void SetTagStatus(TagListViewItem.TagItemStatus status)
        {
            _tagControl.SetTagStatus(status);
        }

        public void EnableAddButton(bool enable)
        {
            _tagControl.EnableAddButton(enable);
        }

        public void EnableRemoveButton(bool enable)
        {
            _tagControl.EnableRemoveButton(enable);
        }


        public string NameText
        {
            get { return _tagControl.NameText; }
            set { _tagControl.NameText = value; }
        }

        public string ValueText
        {
            get { return _tagControl.ValueText; }
            set { _tagControl.ValueText = value; }
        }

        public void AddTag(ITag tag, TagListViewItem.TagItemStatus status)
        {
            _tagControl.AddTag(tag, status);
        }

        public TagListViewItem GetSelectedTagItem()
        {
            return _tagControl.GetSelectedTagItem();
        }

        public void DisplayError(string errorMessage)
        {
            MessageBox.Show(
                errorMessage,
                DomainManager.Instance.Domain,
                MessageBoxButtons.OK, MessageBoxIcon.Hand);
        }
        #endregion ITagEditorForm Accessors


        /// <summary>
        /// Passes this form as the ITagEditorForm target; the dialog is modal, and every chosen tag
        /// is added through the controller, not directly.
        /// </summary>
        private void OnApplyTemplate(object sender, EventArgs e)
        {
            TagTemplateSelectionDialog dialog =
                new TagTemplateSelectionDialog(
                    _controller,
                    this);
            dialog.DisplayTagTemplateDialog();
        }
    }
}
