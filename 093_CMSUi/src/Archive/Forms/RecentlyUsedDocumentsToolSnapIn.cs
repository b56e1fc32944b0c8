using CMS.Business.User;
using System.Windows.Forms;
using CMS.Ui.SnapIn;
using CMS.Config;

namespace CMS.Ui.Archive.Forms
{
    /// <summary>
    /// Open Recently viewed documents tool.
    /// </summary>
    public class RecentlyUsedDocumentsToolSnapIn : AToolSnapIn
    {
        #region Constructor

        /// <summary>
        /// Creates a new instance of the recently used documents tool snap in class.
        /// </summary>
        public RecentlyUsedDocumentsToolSnapIn()
        {
        }

        #endregion

        #region Properties

        /// <summary>
        /// The title of the SnapIn.
        /// </summary>
        public override string Title
        {
            get { return "Recent Documents"; }
        }

        /// <summary>
        /// The group the SnapIn belongs to.
        /// </summary>
        public override int Group
        {
            // Group 1 places this entry with the document tools.
            get { return 1; }
        }

        /// <summary>
        /// The relative importance of this tool to others.
        /// </summary>
        public override int Importance
        {
            get { return 6; }
        }

        /// <summary>
        /// The icon that should be displayed together with the tool.
        /// </summary>
        public override string IconName
        {
            get { return "History"; }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Determines whether this tool should be available.
        /// </summary>
        /// <param name="userInfo">The current user.</param>
        public override bool IsSupported(IUserInfo userInfo)
        {
            // Shown only when the configuration key is set to true; a missing or unreadable
            // setting falls back to false, so the tool stays hidden by default. The user is not
            // consulted.
            return CMSConfigurationSettings.GetConfigBoolean("cms.recent.documents.display", false);
        }

        /// <summary>
        /// Opens a dialog.
        /// </summary>
        /// <param name="userInfo">The current user.</param>
        /// <param name="mdiParent">The parent window.</param>
        public override bool Invoke(IUserInfo userInfo, Form mdiParent)
        {
            // The wait cursor covers the time the form takes to be created or brought forward. No
            // try/finally guards it, so if showing the form throws, the cursor is left as the wait
            // cursor.
            Cursor.Current = Cursors.WaitCursor;

            // The form is opened through a shared instance rather than constructed here, so
            // repeated use goes through the form's own handling.
            RecentDocumentsForm.ShowInstance(mdiParent);

            Cursor.Current = Cursors.Default;

            return true;
        }

        #endregion
    }
}
