/*
 * Snap-in that lets a user assemble a HotDocs document into a case folder. IsSupported resolves
 * the folder's case descriptor and stores it in a field, which Invoke then passes to
 * HotDocsUtil.Assemble, so IsSupported must run on the same instance before Invoke.
 */
using System;
using System.Linq;

using CMS.Business.Doc.Folder;
using CMS.Business.User;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Config;
using CMS.Ui.Doc.Folder;

using CMS.Ui.HotDocs;

namespace CMS.Ui.Doc
{
    public class AddFromHotDocsSnapIn : CMS.Ui.SnapIn.ISnapIn
    {
        public string Product
        {
            get
            {
                return "Integrations";
            }
        }

        public string Title
        {
            get
            {
                return "Add from Hot Docs...";
            }
        }

        public int Group
        {
            get
            {
                return 0;
            }
        }

        public int Importance
        {
            get
            {
                return 1;
            }
        }

        public string IconName
        {
            get
            {
                return "ImportExisting";
            }
        }

        /// <summary>
        /// Set by IsSupported and read by Invoke; holds the descriptor for the most recently
        /// checked folder.
        /// </summary>
        private ICaseInfoDescriptor caseDes;
        /// <summary>
        ///  snapin is supported only if HotDocs Integration enabled on current org
        /// </summary>
        public bool IsSupported(Object obj, IUserInfo userInfo)
        {
            IFolderInfo folder = obj as IFolderInfo;
            // Requires both the config flag (default false) and the HotDocs executable at the
            // configured or default path; a non-folder object fails here.
            if (folder != null && CMSConfigurationSettings.GetConfigBoolean("cms.hotdocs.enabled", false)
                && Business.Doc.FileSystemLayer.FileExists(CMSConfigurationSettings.GetConfigString("cms.hotdocs.executable", "C:\\Program Files (x86)\\HotDocs\\HotDocs.exe")))
            {
                // Maps the folder to its case id; a null descriptor means no case matches and the
                // snap-in reports itself unsupported.
                int caseId = BusinessAdapter.Instance.DocumentFolder.GetInfoIdForFolder(folder.ID);
                caseDes = DDCaseMgmtSession.Session.GetCaseDescriptorById(caseId);
                return caseDes != null;
            }
            else
                return false;
        }

        public bool Invoke(ref Object obj, IUserInfo userInfo, out string msg)
        {
            msg = String.Empty;

            IFolderInfo folder = obj as IFolderInfo;
            if (folder != null)
            {
                // Uses the descriptor cached by IsSupported rather than looking it up again.
                HotDocsUtil.Assemble(folder, caseDes);
            }
            // Returns true with an empty message even when obj is not a folder and nothing is
            // assembled.
            return true;
        }

    }
}
