/*
 * Opens or creates the undertaking record linked to the first selected document. An existing
 * undertaking is opened for editing and saved on OK. Otherwise a new instance of the
 * "le.undertakings" model is filled with the document ID and an owner that is either a client or a
 * case, then saved on OK. After each save, change notifications go out for the undertaking and,
 * where a case can be found, for that case.
 */
using CMS.Business.DataDriven;
using CMS.Business.Doc.Impl;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Security.Shared;
using CMS.Business.Security;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Business.Case;
using CMS.Business.Notification;
using CMS.Business.User;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    /// <summary>
    /// Menu command for the undertaking attached to a document; its label comes from localized
    /// text, which the error messages reuse.
    /// </summary>
    public class UndertakingMenuCommand : ExplorerDocumentMenuCommand
    {
        public UndertakingMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = Local.Instance.GetText(200073);
            this.ImageIndex = CMSImageList.Instance.DOCDocumentConfidential;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // An invalid unique info ID disables the command in every state.
                if (this.UniqueInfoId == InfoBase.INVALID_ID)
                {
                    this.Enabled = false;
                    return;
                }

                switch (value)
                {
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        return;
                    default:
                        var modelTypes = new List<string>(0)
                        {
                            CMS.Business.DataDriven.Archive.DocumentLibraryUtil.Instance.ModelId
                        };
                        this.Enabled = this.IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, modelTypes);
                        break;
                }
            }
        }

        /// <summary>
        /// Edits an existing undertaking in a data-driven form; on OK it saves the changes,
        /// announces the update, and then announces an update for the case whose ID is in the "Info
        /// ID" attribute.
        /// </summary>
        private void OpenExistingUndertaking(IDataDrivenInfo info)
        {
            try
            {
                DataDrivenForm dataDrivenForm = new DataDrivenForm();
                dataDrivenForm.DataDrivenInfo = info;
                dataDrivenForm.StartPosition = FormStartPosition.CenterParent;

                dataDrivenForm.BringToFront();
                dataDrivenForm.ClientSize = new Size(636, 450); //fixes show form being bigger form size
                dataDrivenForm.WindowState = FormWindowState.Normal;


                // this must only return if the user has update permissions
                if (dataDrivenForm.ShowDialog() != DialogResult.OK)
                    return;

                // The form's info is read back because that is the copy the user edited.
                info = dataDrivenForm.DataDrivenInfo;
                BusinessAdapter.Instance.Undertaking.UpdateUndertaking(info, Authentication.Instance.LoggedOnUser);
                EventSinkResponse.Instance.Respond(new CMS.Ui.Notification.LocalObjectEventArgs(info.Model.ID, NotificationType.UPDATE, info));
                // The linked case is notified only when "Info ID" holds an int and a case
                // descriptor is found for it.
                IDataDrivenAttribute infoId = EntityUtil.GetAttribute("Info ID", info);

                if (infoId != null && infoId.Value is int)
                {
                    ICaseInfoDescriptor caseInfo = DDCaseMgmtSession.Session.GetCaseDescriptorById((int)infoId.Value);
                    if (caseInfo != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, caseInfo));
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged without telling the user.
                CMSLogger.Logger.Error("Failed to update composite object", ex);
            }
        }

        protected override void OnClick(System.EventArgs e)
        {
            base.OnClick(e);
            try
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                // Only the first selected document is used.
                if (this.documents.Count == 0)
                    return;

                DocumentInfo document = this.DocumentInfos[0] as DocumentInfo;
                // The document ID decides between opening an existing undertaking and creating a
                // new one.
                IDataDrivenInfo undertaking = BusinessAdapter.Instance.Undertaking.GetUndertaking(document.ID);
                // check if the command was opened as it is always visible
                if (undertaking != null)
                {
                    this.OpenExistingUndertaking(undertaking);
                    return;
                }

                // New, unsaved instance of the undertakings model, filled before the form is
                // shown.
                undertaking = DDMdlCache.Instance.MakeInstance("le.undertakings", true);
                int fileID = document.FSID;
                int fileInfoID = document.InfoID;
                // A document whose file ID equals its info ID belongs directly to the client;
                // otherwise its info ID is a case. For example, FSID 42 with InfoID 42 gives
                // CLIENT, while FSID 42 with InfoID 57 gives CASE with Info ID 57.
                if (fileID == fileInfoID)
                    EntityUtil.GetAttribute("Info Model", undertaking).Value = KnownDataDrivenEntities.CLIENT;
                else
                    EntityUtil.GetAttribute("Info Model", undertaking).Value = KnownDataDrivenEntities.CASE;
                EntityUtil.GetAttribute("Info ID", undertaking).Value = fileInfoID;
                EntityUtil.GetAttribute("Document ID", undertaking).Value = document.ID;
                DataDrivenForm dataDrivenForm = new DataDrivenForm();
                dataDrivenForm.DataDrivenInfo = undertaking;
                dataDrivenForm.StartPosition = FormStartPosition.CenterParent;

                dataDrivenForm.BringToFront();
                dataDrivenForm.WindowState = FormWindowState.Normal;

                // this must only return if the user has update permissions
                if (dataDrivenForm.ShowDialog() != DialogResult.OK)
                    return;

                // Passed by ref, so undertaking refers to the saved record when the CREATE
                // notification is sent.
                BusinessAdapter.Instance.Undertaking.AddDocumentToUndertaking(ref undertaking, Authentication.Instance.LoggedOnUser);
                EventSinkResponse.Instance.Respond(new CMS.Ui.Notification.LocalObjectEventArgs("le.undertakings", NotificationType.CREATE, undertaking));
                // The case update is sent only when the owner is a case, which is the same test
                // used when setting "Info Model".
                if (fileID != fileInfoID)
                {
                    ICaseInfoDescriptor caseInfo = DDCaseMgmtSession.Session.GetCaseDescriptorById(fileInfoID);
                    if (caseInfo != null)
                    {
                        EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, caseInfo));
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and reported with the localized undertaking name in the
                // message and caption.
                CMSLogger.Logger.Error(ex);
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                string errMessage = string.Format("Failed to add Document(s) to the {0}.", Local.Instance.GetText(200073));
                string errCaption = string.Format("{0} - Add Documents to {1}", DomainManager.Instance.Domain, Local.Instance.GetText(200073));
                System.Windows.Forms.MessageBox.Show(errMessage, errCaption, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
