using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Tag.Forms;
using CMS.Ui.Util;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Tag;

namespace CMS.Ui.Tag
{
    /// <summary>
    /// Represents the controller assuming the role of the controller when user is 
    /// interacting with tags
    /// </summary>
    internal class TagController : ITagController
    {
        /// <summary>
        /// This is resolved once per controller, and every read and save goes through this session.
        /// </summary>
        private ITagMgmtSession _tagMgmtSession = null;
        /// <summary>
        /// This holds the item from the last ShowTagEditor call. SaveTags uses its ID, so a save
        /// before ShowTagEditor would have no item to save against.
        /// </summary>
        private IDataDrivenInfo info = null;

        /// <summary>
        /// Instantiates <code>TagController</code>
        /// </summary>
        public TagController()
        {
            _tagMgmtSession = (ITagMgmtSession) SessionResolver.Resolve(typeof (ITagMgmtSession), "TagMgmtSession");
        }

        /// <summary>
        /// Shows the tag editor window
        /// </summary>
        /// <param name="info"><code>IDataDrivenInfo</code>The object being created</param>
        public void ShowTagEditor(IDataDrivenInfo info)
        {
            // This is stored before the form opens because the OK and closing handlers later save
            // against this item.
            this.info = info;
            try
            {
                var editorForm = new TagEditorForm(this, false);
                editorForm.StartPosition = FormStartPosition.CenterParent;
                // If RegisterTagEditor throws, for example on a null item, the warning is logged
                // and the dialog is never shown.
                RegisterTagEditor(info, editorForm);

                editorForm.ShowDialog();
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Warn("Unable to display tag editor.", ex);
            }
        }

        /// <summary>
        /// Registers tag editor form to handle tag events
        /// </summary>
        /// <param name="info">The object to get tag for</param>
        /// <param name="tagEditorForm">The tag editor form</param>
        public void RegisterTagEditor(IDataDrivenInfo info, ITagEditorForm tagEditorForm)
        {
            if (info == null)
            {
                throw new ArgumentNullException();
            }

            try
            {
                TagListViewItem.TagItemStatus status = TagListViewItem.TagItemStatus.Existing;
                var tags = _tagMgmtSession.GetTags(info.ID);

                // Defaults are offered only when the item has no tags. When a null list comes
                // back, the Add call below throws and the error path shows a message instead.
                if (tags == null || tags.Count == 0)
                {
                    // find any default tags and assign them
                    IRemoteConfiguration remoteConfiguration = (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), CMS.Business.Configuration.ConfigurationMgmtSessionName.NAME);
                    var defaultTags = remoteConfiguration.GetConfigString("cms.tag.default.names", string.Empty);

                    if (!string.IsNullOrEmpty(defaultTags))
                    {
                        // Each entry between ';' becomes one tag, so "a;b" gives two tags. An
                        // empty entry, such as one after a trailing ';', is still passed to the
                        // parser.
                        var tagNames = defaultTags.Split(';');

                        foreach (var tagName in tagNames)
                        {
                            // Defaults are marked New so that they count as changes, and SaveTags
                            // then writes them as added.
                            status = TagListViewItem.TagItemStatus.New;
                            tags.Add(TagParser.ParseTag(tagName));
                        }
                    }
                }

                foreach (var tag in tags)
                {
                    tagEditorForm.AddTag(tag, status);
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to get tags for - " + info.Name, ex);
                tagEditorForm.DisplayError("Failed to retrieve the tags for this item.");
            }
        }

        /// <summary>
        /// Adds the tag entered in the tag editor as a new tag
        /// and clears the entry fields.
        /// </summary>
        /// <param name="form">The tag form</param>
        /// <param name="tag">The tag</param>
        public void AddTag(ITagEditorForm form, ITag tag)
        {
            form.AddTag(tag, TagListViewItem.TagItemStatus.New);
            form.NameText = string.Empty;
            form.ValueText = string.Empty;
            form.EnableAddButton(false);
        }

        public void OkButtonClicked(ITagEditorForm form)
        {
            // Save the form if anything has changed
            if (form.Dirty)
            {
                SaveTags(form);
            }

            // Save failures are only displayed, so the form still closes after a failed save.
            Form editorForm = form as Form;            
            if (editorForm != null)
            {
                editorForm.Close();
            }
        }

        /// <summary>
        /// Fires when about the close the tag editor form
        /// </summary>
        /// <param name="e">Allows u to cancel the closing of the form</param>
        /// <param name="form">The tag editor form</param>
        public void OnClosing(CancelEventArgs e, ITagEditorForm form)
        {
            // Save the form if anything has changed
            if (form.Dirty)
            {
                // This prompt is the only save path when the form is closed without OK. Answering
                // No discards the edits, and the close is never cancelled.
                var result = MessageBox.Show("Do you want to save your changes?", DomainManager.Instance.Domain, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (result == DialogResult.Yes)
                {
                    SaveTags(form);
                }
            }
        }

        private void SaveTags(ITagEditorForm form)
        {
            try
            {
                // If validation throws, the catch below shows an error and nothing is sent to the
                // session.
                form.ValidateTags();

                // Grab the new tags
                var added = form.GetTags(TagListViewItem.TagItemStatus.New);

                // Grab the modified tags
                var modified = form.GetTags(TagListViewItem.TagItemStatus.Modified);

                // Grab the deleted tags
                var deleted = form.GetTags(TagListViewItem.TagItemStatus.Deleted);

                // Save the tags
                _tagMgmtSession.SaveTags(added, modified, deleted, info.ID, Authentication.Instance.LoggedOnUser.ID);

                // Inform the tag editor form of the status of the save operation
                form.SetTagStatus(TagListViewItem.TagItemStatus.Existing);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Failed to save tags", ex);
                form.DisplayError("Failed to save the changes.");
            }
        }
    }
}
