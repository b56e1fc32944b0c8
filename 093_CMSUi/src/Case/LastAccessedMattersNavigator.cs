/*
 * Offers the last-accessed matters viewer as a navigator snap-in titled "Last Accessed", with no
 * group or icon and importance 1. Whether it is supported depends only on a configuration flag,
 * off by default, and never on the user passed in.
 */
using System;
using CMS.Ui.SnapIn;
using CMS.Business.Util;

namespace CMS.Ui.Case
{
    /// <summary>
    /// Provides the implementation for the last accessed matters list
    /// </summary>
    public class LastAccessedMattersNavigator : INavigatorSnapIn
    {
        public string Title
        {
            get
            {
                return "Last Accessed";
            }
        }

        public string Group
        {
            get
            {
                return string.Empty;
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
                return string.Empty;
            }
        }

        public bool IsSupported(CMS.Business.User.IUserInfo userInfo)
        {
            return CMS.Config.CMSConfigurationSettings.GetConfigBoolean("cms.cases.lastaccessed.nav.enabled", false);
        }

        /// <summary>
        /// A new viewer is built and loaded on each call; any failure is logged and null is
        /// returned in place of a control.
        /// </summary>
        public System.Windows.Forms.Control Invoke(CMS.Business.User.IUserInfo userInfo)
        {
            try
            {
                LastFiftyViewer viewer = new LastFiftyViewer();
                viewer.InitializeData();
                return viewer;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return null;
            }
        }
    }
}
