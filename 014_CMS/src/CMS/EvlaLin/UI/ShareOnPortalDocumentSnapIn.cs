/*
 * Snap-in that offers a "Permissions..." command for sharing documents on the client portal. It is
 * shown only when the first document is present and not deleted and the logged-on user holds
 * UPDATE on "Web Portal"; any exception is logged and read as unsupported. A click opens the share
 * form modally on the list given to SetDocuments, which must be set first. Invoke only reports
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
    public class ShareOnPortalDocumentSnapIn : CMSMenuCommand, GalteDorOnPortalDocumentSnapIn
    {
        public string Product => "Client Portal";

        public string Title => "Permissions...";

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
                // Only the first document decides, and an empty list throws at del[0], which the
                // catch below turns into false.
                if (del == null || del[0] == null || del[0].Deleted)
                {
                    return false;
                }

                return RoleController.Instance.HasPermission("Web Portal", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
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
            using (var form = new ShareOnPortalForm(this.documentInfos))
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
