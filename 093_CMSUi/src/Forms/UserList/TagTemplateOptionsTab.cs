/*
 * Options tab that edits tag template lists through a hosted TagTemplateControl, offered only when
 * the remote setting cms.doctag.snapin.enabled is true. Template data is loaded the first time the
 * tab is entered rather than in the constructor. SaveOptions gathers the editor's new, modified
 * and deleted tags and hands them to the tag session in one call, clearing the dirty flag only on
 * success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CMS.Business.Diary;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Tag;
using CMS.Ui.Options;
using CMS.Ui.Options.Form;
using CMS.Ui.Tag.Forms;
using CMS.Ui.Util;

namespace CMS.Ui.Forms.UserList {
    /// <summary>
    /// Summary description for TagTemplateOptionsTab.
    /// </summary>
    public class TagTemplateOptionsTab : AOptionTab {

        private TagTemplateControl _tagTemplateControl;
        /// <summary>
        /// Guards the one-off data load in OnEnter.
        /// </summary>
        private bool _loaded = false;
        private List<TagListViewItem> _tagList = new List<TagListViewItem>();
        private String _newTemplateName = null;

        /// <summary> Required designer variable. </summary>
        private IContainer components = null;

        /// <summary> Initialises a new instance of the TagTemplateOptionsTab class. </summary>
        public TagTemplateOptionsTab() {
            InitializeComponent();
        }

        public override bool Initialise() {
            // Read from the remote app settings; a missing setting counts as false, so the tab is
            // off unless it is set.
            return CMSConfigurationSettings.RemoteAppSettings.GetConfigBoolean("cms.doctag.snapin.enabled", false);
        }

        public override string GetTabName() {
            return "Tag Templates";
        }

        public override string GetTabTooltip() {
            return GetTabDescription();
        }

        public override string GetTabDescription() {
            return "This tab contains options to define and edit Tag Template lists within the system";
        }

        public override OptionsTabType GetOptionsTabType() {
            return OptionsTabType.SystemOptionsTab;
        }

        public override bool SaveOptions() {
            // Nothing has changed since the last successful save, so the tag session is not
            // called.
            if (!dirty) {
                return true;
            }
            try {
                // Tags are split by their status in the editor, and all three lists go to a single
                // SaveTags call with InfoBase.INVALID_ID and the logged-on user's ID.
                List<ITag> added = _tagTemplateControl.TagEditor.GetTags(TagListViewItem.TagItemStatus.New);
                List<ITag> edited = _tagTemplateControl.TagEditor.GetTags(TagListViewItem.TagItemStatus.Modified);
                List<ITag> deleted = _tagTemplateControl.TagEditor.GetTags(TagListViewItem.TagItemStatus.Deleted);

                TagMgmtSession.Session.SaveTags(added, edited, deleted, InfoBase.INVALID_ID, Authentication.Instance.LoggedOnUser.ID);

                // Cleared only after SaveTags returns; on an exception the tab stays dirty and
                // false tells the caller the save failed.
                dirty = false;
                return true;
            }
            catch (Exception e) {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        private void PerformSaveIfRequired() {
            /* Show a message if there are outsanding changes before closing form*/
            if (IsDirty()) {
                // A Yes/No prompt captioned with the domain name; answering No leaves the changes
                // unsaved and the tab dirty.
                if (MessageBox.Show(this, "Would you like to save existing changes?",
                                          DomainManager.Instance.Domain,
                                          MessageBoxButtons.YesNo,
                                          MessageBoxIcon.Question) == DialogResult.Yes) {
                    SaveOptions();
                }
            }
        }

        /// <summary>
        /// LoadData runs outside the try, so a load failure reaches OnEnter's catch and the
        /// AcceptButton reset is skipped. The reset clears the options form's AcceptButton three
        /// parents up, and any failure there is ignored.
        /// </summary>
        private void CustomInitializeComponent() {
            _tagTemplateControl.LoadData();

            try {
                (Parent.Parent.Parent as CMSOptionsForm).AcceptButton = null;
            }
            catch (Exception) {
                // N.B. Just a precautionary step
            }
        }

        protected override void OnEnter(EventArgs e) {
            base.OnEnter(e);

            if (!_loaded) {
                try {
                    CustomInitializeComponent();
                } catch (Exception innerEx) {
                    CMSLogger.Logger.Error("Failed to initialise UserListOptionsTab.", innerEx);
                }

                // Set even after a failed load, so entering the tab again does not retry LoadData.
                _loaded = true;
            }
        }

        /// <summary>Handles the AcceptButton click event of the form containing this control.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Event arguments.</param>
        private void acceptButton_Click(object sender, EventArgs e) {
            /* Only save if currently dirty */
            if (IsDirty()) {
                // Runs only when there are pending changes; SaveOptions also returns early when
                // the tab is not dirty.
                SaveOptions();
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> Required method for Designer support - do not modify the contents of this method with the code editor. </summary>
        private void InitializeComponent() {
            this._tagTemplateControl = new CMS.Ui.Tag.Forms.TagTemplateControl();
            this._tagTemplateControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // _tagTemplateControl
            // 
            this._tagTemplateControl.Dock = DockStyle.Fill;
            this._tagTemplateControl.Location = new System.Drawing.Point(0, 0);
            this._tagTemplateControl.Name = "_userListControl";
            this._tagTemplateControl.Size = new System.Drawing.Size(660, 309);
            this._tagTemplateControl.TabIndex = 0;

            this.Controls.Add(this._tagTemplateControl);
            this.Name = "TagTemplateOptionsTab";
            this.Size = new System.Drawing.Size(660, 309);
            this._tagTemplateControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    } // Class
} // Namespace
