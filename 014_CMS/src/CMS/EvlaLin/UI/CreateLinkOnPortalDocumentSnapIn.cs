/*
 * Snap-in that offers a "Generate link..." command for documents on the client portal. IsSupported
 * shows the command only when the first document is present and not deleted and the logged-on user
 * holds CREATE on "Web Portal". Any exception there is logged and treated as unsupported.
 * SetDocuments must be called before a click, because OnClick passes the stored list to the link
 * form, which is shown modally and disposed on close. Invoke does no work and always reports
 * success.
 */
using CMS.Business.Doc;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.EvlaLin.UI.Views;
using CMS.Ui.MenuCommands;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.EvlaLin.UI
{
    public class CreateLinkOnPortalDocumentSnapIn : CMSMenuCommand, GalteDorOnPortalDocumentSnapIn
    {
        private LANBEREX.WebService.ServiceContracts.IConfigurationService ConfigurationService => Module.WorkItem.Services.Get<LANBEREX.WebService.ServiceContracts.IConfigurationService>();

        public string Product => "Client Portal";

        public string Title => "Generate link...";

        public int Group => 1;

        public int Importance => 1;

        public string IconName => string.Empty;

        private List<IDocumentInfo> documentInfos;

        public void SetDocuments(List<IDocumentInfo> documents)
        {
            this.documentInfos = documents;
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            try
            {
                var del = obj as IList<Business.Doc.IDocumentInfo>;
                // Only the first entry is checked, and an empty list makes del[0] throw, which the
                // catch below turns into false.
                if (del == null || del[0] == null || del[0].Deleted)
                {
                    return false;
                }

                return RoleController.Instance.HasPermission("Web Portal", new string[] { "CREATE" }, Authentication.Instance.LoggedOnUser.ID);
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            using (var form = new CreateLinkOnPortalForm(this.documentInfos))
            {
                form.ShowDialog();
            }
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            msg = string.Empty;
            return true;
        }
    }
}
