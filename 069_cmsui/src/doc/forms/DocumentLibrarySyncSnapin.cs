/*
 * Adds a Tools menu item, shown only when a configuration switch is on and the target is the
 * client-info type, that runs PerformSync(false) on a background thread. Invoke starts the thread
 * and returns a message straight away. RunSync resolves the sync session and logs any exception,
 * since no caller waits for it. It matches DocumentLibraryForceSyncSnapin except for the title and
 * the sync argument.
 */
using System;
using CMS.Config;
using CMS.Business.DataDriven.Archive;

namespace cms.ui.doc.forms
{
    public class DocumentLibrarySyncSnapin : CMS.Ui.SnapIn.ISnapIn
    {
        /// <summary>
        /// Shared with DocumentLibraryForceSyncSnapin, so both menu items follow the same setting;
        /// with no value set the default false hides them.
        /// </summary>
        public const string CMS_LIBRARY_SYNC_MENU_ON = "cms.library.sync.menu.on";
        public const bool CMS_LIBRARY_SYNC_MENU_ON_DEFAULT = false;

        public string Product
        {
            get
            {
                return "Tools";
            }
        }
        public string Title
        {
            get { return "Synchronise Libraries"; }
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
                return "ImportNew";
            }
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            if (!CMSConfigurationSettings.GetConfigBoolean(CMS_LIBRARY_SYNC_MENU_ON, CMS_LIBRARY_SYNC_MENU_ON_DEFAULT))
                return false;

            // Compares by reference against the IClientInfo Type object, so passing an IClientInfo
            // instance returns false.
            return obj == typeof(CMS.Business.Client.IClientInfo);
        }

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            try {
                // Returning before the sync finishes keeps the menu action from blocking; a true
                // result means only that the thread started.
                System.Threading.Thread syncRunner = new System.Threading.Thread(new System.Threading.ThreadStart(RunSync));
                syncRunner.Start();
            } catch (Exception e) {
                msg = "Failed to prefom Library synchronisation at this time";
                CMS.Business.Util.CMSLogger.Logger.Error(msg, e);
                return false;
            }

            msg = "A distributed Library synchronisation has been started and is currently running. Please check logs for status.";
            return true;
        }

        public void RunSync()
        {
            try {
                IDocumentLibraryOnlineSyncMgmtSession ctlr = CMS.Business.Util.SessionResolver.Resolve(typeof(IDocumentLibraryOnlineSyncMgmtSession), "DocumentLibraryOnlineSyncMgmtSession") as IDocumentLibraryOnlineSyncMgmtSession;
                // Passes false where the force variant passes true.
                ctlr.PerformSync(false);
            } catch (Exception e) {
                 CMS.Business.Util.CMSLogger.Logger.Error("Failed to prefom Library synchronisation at this time", e);
            }
        }
    }
}
