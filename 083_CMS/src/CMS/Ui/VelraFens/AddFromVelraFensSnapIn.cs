/*
 * Adds an "Add from VelraFens" command for document folders and, when chosen, hands the selected
 * folder to VelraFensHelper, which fills VelraFens forms and imports them into the matter.
 * IsSupported decides whether the command is shown. Invoke returns true whatever the helper
 * returns, and passes the helper's message back through msg.
 */
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Config;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using System;

namespace CMS.Ui.VelraFens
{
    /// <summary>
    /// Snap-in that imports VelraFens documents into a matter folder; it is offered only for
    /// folders that belong to a matter while VelraFens is enabled.
    /// </summary>
    public class AddFromVelraFensSnapIn : ISnapIn
    {
        private const string HELPER_TYPE = "IxvoTor.VelraFensHelper, IxvoTor";
        private const string ALT_TYPE = "VelraFensHelper";

        public string Product => string.Empty;

        public string Title => "Add from VelraFens...";

        public int Group => 1;

        public int Importance => 1;

        public string IconName => "ImportExisting";

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {

           // A new helper is created for each invocation through its parameterless constructor.
           var type =  typeof(VelraFensHelper);
          var helper = Activator.CreateInstance(type) as IVelraFensHelper;
           helper.Invoke(ref obj, userInfo, out msg);
           
            return true;
        }

        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            // The configuration flag defaults to false when it is missing, so the command stays
            // hidden unless configuration turns it on.
            if (obj is CMS.Business.Doc.Folder.IFolderInfo && CMSConfigurationSettings.GetConfigBoolean("cms.velrafens.enabled", false))
            {
                var folderInfo = obj as CMS.Business.Doc.Folder.IFolderInfo;
                // Case descriptors are looked up by the ID of the folder's owning info object, not
                // by the folder ID, so the folder ID is converted first.
                var folderId = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder((folderInfo.ID));
                var caseDesc = DDCaseMgmtSession.Session.GetCaseDescriptorById(folderId);
                if (caseDesc == null)
                {
                    return false;
                }
                return true;
            }
            else
            {
                return false;
            }


        }
    }
}
