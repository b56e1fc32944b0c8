using CMS.Business.Booklet;
using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Desktop;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Ui.SnapIn;
using CMS.Config;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;

namespace CMsDiscTribUiLibrary
{
    /// <summary>
    /// Snapin to display the document explorer for the user briefs matter.
    /// </summary>
    public class UserBriefsDocExplorerSnapIn : ISnapIn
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

        public string Product
        {
            get { return "Multi File Briefs"; }
        }

        public string Title
        {
            get { return "Document Explorer"; }
        }

        /// <summary>
        /// Opens the document explorer on the shared briefs matter. This can create the client and
        /// matter as a side effect.
        /// </summary>
        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            // Get or create the user brief matter for the current user.
            ICaseInfoDescriptor matter = MultiMatterBriefHelper.GetOrCreateCase();
            
            // Show the documents explorer with the singleton documents for this matter
            DocumentExplorerForm.ShowInstance(matter.ID);

            msg = string.Empty;

            return true;
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // Matches only when obj is the IClientInfo type object itself, not an instance of it.
            return CMSConfigurationSettings.GetConfigBoolean("cms.multi.brief.enabled", false) &&
               (obj == typeof(IClientInfo)); // Added to the branch (client) level only
        }

        #endregion
    }
}
