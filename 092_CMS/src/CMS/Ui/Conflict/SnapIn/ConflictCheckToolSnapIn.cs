/*
 * Registers the conflict-check tool as a snap-in. IsSupported reads a boolean configuration
 * setting that defaults to false, so the tool is hidden unless the setting turns it on. Invoke
 * shows the conflict-check form under the given MDI parent and always reports success. Title,
 * Group, Importance and IconName return fixed values.
 */
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.User;
using CMS.Ui.SnapIn;

namespace CMS.Ui.Conflict.SnapIn
{
    public class ConflictCheckToolSnapIn : AToolSnapIn
    {
        public const string DISPLAY_CONFLICTCHECK_FEATURE = "cms.conflictcheck.feature.display";
        public const bool DISPLAY_CONFLICTCHECK_FEATURE_VALUE = false;

        public ConflictCheckToolSnapIn()
        { }

        public override bool IsSupported(IUserInfo userInfo)
        {
            // If the setting is absent, DISPLAY_CONFLICTCHECK_FEATURE_VALUE (false) is used.
            return CMS.Config.CMSConfigurationSettings.GetConfigBoolean(DISPLAY_CONFLICTCHECK_FEATURE, DISPLAY_CONFLICTCHECK_FEATURE_VALUE);
        }

        public override bool Invoke(IUserInfo userInfo, Form mdiParent)
        {
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor covers only the ShowInstance call.
            ConflictCheckForm.ShowInstance(mdiParent);
            Cursor.Current = Cursors.Default;
            return true;
        }

        public override string Title
        {
            get { return "Conflict Check"; }
        }

        public override int Group
        {
            get { return 1; }
        }

        public override int Importance
        {
            get { return 8; }
        }

        public override string IconName
        {
            get { return "Conflict"; }
        }
    }
}
