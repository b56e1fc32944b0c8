/*
 * Snap-in that adds one or more documents to a compound document (brief) kept on a shared user
 * briefs matter. Invoke gathers the documents and gets or creates the matter through
 * MultiMatterBriefHelper. If no booklets exist it offers to create one, and it then shows the
 * add-to-booklet form with the matter's booklets. It is offered only when enabled in
 * configuration.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Ui.SnapIn;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Business.Booklet;
using CMS.Business.Util;
using CMS.Business.Domain;
using CMS.Ui.Desktop;
using CMS.Config;
using CMS.Business.DataDriven.Case;

namespace CMsDiscTribUiLibrary
{
    public class AddToUserBriefsSnapIn : ISnapIn
    {
        #region ISnapIn Members

        public int Group
        {
            get { return (int)SnapInGroups.PropertiesGroup; }
        }

        public string IconName
        {
            get { return string.Empty; }
        }

        public int Importance
        {
            get { return (int)SnapInImportance.Normal; }
        }

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            // Accepts either a single IDocumentInfo or a List<IDocumentInfo>. Any other object
            // leaves the list empty.
            List<IDocumentInfo> docs = new List<IDocumentInfo>();

            // Add single document
            IDocumentInfo singleDoc = obj as IDocumentInfo;
            if (singleDoc != null)
            {
                docs.Add(singleDoc);
            }
            else
            {
                // Add multiple documents
                List<IDocumentInfo> documentList = obj as List<IDocumentInfo>;
                if(documentList != null)
                {
                    docs.AddRange(documentList);
                }
            }

            // Get or create the Multi File Briefs client/case for the current user
            ICaseInfoDescriptor matter = MultiMatterBriefHelper.GetOrCreateCase();

            // Get the current briefs for the matter
            List<IBooklet> booklets = BookletMgmtSessionSingleton.Instance.GetBooklets(matter.ID);

            // Use the existing add to brief widget and resuse it here.
            AddToBookletForm addToBookletForm = new AddToBookletForm();
            // The form is set up before the booklet check so that the create dialog can take the
            // matter from its InfoDes.
            addToBookletForm.Documents = docs;
            addToBookletForm.InfoDes = matter;

            try
            {
                // A null or empty booklet list starts the create path. The user is asked first,
                // and answering No or cancelling the dialog ends Invoke before the form shows.
                if (booklets == null || booklets.Count == 0)
                {
                    if (MessageBox.Show("No " + DomainManager.Instance.CompoundDocument + "s currently exist. Would you like to create one?",
                                        DomainManager.Instance.Domain,
                                        MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                    {
                        msg = string.Empty;
                        return true;
                    }

                    NewBookletDialog createDialog = new NewBookletDialog();
                    createDialog.InfoDes = addToBookletForm.InfoDes;
                    // The create dialog is owned by the desktop MDI parent window.
                    DialogResult result = createDialog.ShowDialog(DesktopMdiParent.Instance.MdiParent);
                    if (result == DialogResult.Cancel)
                    {
                        msg = string.Empty;
                        return true;
                    }

                    // Get the new booklets, the user just created
                    booklets = BookletMgmtSessionSingleton.Instance.GetBooklets(addToBookletForm.InfoDes.ID);
                }
            }
            catch (Exception e)
            {
                // An error in the create path is only logged. The form still opens with whatever
                // list booklets holds at that point.
                if (CMSLogger.Logger.IsErrorEnabled)
                    CMSLogger.Logger.Error("Failed to create new booklet: " + (e == null ? null : e.ToString()));
            }
            addToBookletForm.Booklets = booklets;

           addToBookletForm.StartPosition = FormStartPosition.CenterParent;
            // The dialog result does not change the outcome: both paths return true with an empty
            // message.
            if (addToBookletForm.ShowDialog() == DialogResult.Cancel)
            {
                msg = string.Empty;
                return true;
            }

            msg = string.Empty;
            return true;
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // Needs the cms.multi.brief.enabled setting, which defaults to false, and a document
            // or document list. A shortcut is rejected before the document type check runs.
            return CMSConfigurationSettings.GetConfigBoolean("cms.multi.brief.enabled", false) &&
                !(obj is IDocumentShortcutInfo) && // Shortcut can never be added to a brief
                (obj is IDocumentInfo || obj is List<IDocumentInfo>); // One or more docs supported
        }

        public string Product
        {
            get { return string.Empty; }
        }

        public string Title
        {
            get { return "Add to User Briefs..."; }
        }
        #endregion

    }
}
