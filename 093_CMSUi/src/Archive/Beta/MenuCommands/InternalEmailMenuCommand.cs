/*
 * Menu entry that sends the selected documents as internal mail to other users. It is enabled only
 * in the NoOwner context state, and then only with retrieve permission. On click it sorts active
 * users into allowed and not-allowed lists by their permission on the first document's case, then
 * lets the user pick recipients in InternalEmailCreatorDialog. It keeps only recipients with
 * retrieve permission on the documents, then hands sender, recipients, memo and documents to
 * InternalEmailHelper.sendEmails.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Windows.Forms;

using CMS.Ui.Images;
using CMS.Ui.Doc;
using Local = CMS.Business.Localisation.Local;
using CMS.Ui.Util;
using CMS.Ui.InternalEmail;
using CMS.Business.DataDriven;
using CMS.Business.Security.Shared;

using DataDriven = CMS.Business.DataDriven;

using CMS.Business.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class InternalEmailMenuCommand : ExplorerDocumentMenuCommand
    {
        public InternalEmailMenuCommand(List<InfoDocument> documents)
            : base(documents)
        {
            this.Text = "Internal Mail...";
            this.ImageIndex = CMSImageList.Instance.InternalEmail;
        }

        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Every state other than NoOwner disables the entry, including states that the
                // other document commands here accept.
                if (value == ExplorerContextState.NoOwner)
                {
                    List<string> securityErrors = new List<string>(0);
                    this.Enabled = this.IsSupported(CMS.Business.Security.Shared.SecurityContextManager.SecurityAction.RETRIEVE, securityErrors);
                }
                else
                {
                    this.Enabled = false;
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            // An empty selection returns before any lookup, because the case is taken from the
            // first document.
            if (this.documents.Count == 0)
            {
                return;
            }
            
            List<Int32> allowedUserIdList = new List<int>();
            List<Int32> notAllowedUserIdList = new List<int>();
            Business.DataDriven.ICaseInfoDescriptor caseInfoDesc = BusinessAdapter.Instance.Case.GetCaseDescriptorById(documents[0].Document.InfoID);
            // The active users are read once into an ArrayList, and both branches below use it.
            ArrayList activeUsers = CMS.Business.Util.IteratorUtil.GetAllAndRelease(CMS.Ui.Util.BusinessAdapter.Instance.User.GetAllActiveUsers());
            
            // With a case, each active user goes into exactly one list, decided by HasPermission
            // on that case. Without a case, every active user is allowed and the not-allowed list
            // stays empty. For example, three active users where one lacks case permission give
            // two allowed IDs and one not-allowed ID.
            if (caseInfoDesc != null)
            {
                // some users are going to be allowed on the document  others will not 
                foreach (CMS.Business.User.IUserInfo userInfo in activeUsers)
                {
                    if (BusinessAdapter.Instance.Security.HasPermission(userInfo.ID, caseInfoDesc))
                    {
                        allowedUserIdList.Add(userInfo.ID);
                    }
                    else
                    {
                        notAllowedUserIdList.Add(userInfo.ID);
                    }
                }
            }
            else
            {
                // All active users are allowed on the document ref
                allowedUserIdList.AddRange(activeUsers.Cast<CMS.Business.User.IUserInfo>().Select(x => x.ID));
            }
               

            InternalEmailCreatorDialog internalEmailCreatorDialog = new InternalEmailCreatorDialog(allowedUserIdList, notAllowedUserIdList)
            {
                To = new ArrayList(),
                // Show at our owner's form center
                StartPosition = System.Windows.Forms.FormStartPosition.CenterParent
            };
            // Cancelling the dialog sends nothing.
            if (internalEmailCreatorDialog.ShowDialog() == DialogResult.Cancel)
            {
                return;
            }

            ArrayList emailList = new ArrayList();            

            List<string> securityErrors = new List<string>(0);

            //filter internal email recipients against users with read permission on the document descriptor
            foreach (CMS.Business.User.IUserInfo userInfo in internalEmailCreatorDialog.To)
            {
                if (this.IsSupported(SecurityContextManager.SecurityAction.RETRIEVE, userInfo, securityErrors))                
                {
                    emailList.Add(userInfo);
                }
            }

            // The subject is passed as an empty string, while sender and memo come from the
            // dialog.
            InternalEmail.InternalEmailHelper.sendEmails(internalEmailCreatorDialog.From, emailList, string.Empty, internalEmailCreatorDialog.Memo, this.DocumentInfos);
        }
    }
}
