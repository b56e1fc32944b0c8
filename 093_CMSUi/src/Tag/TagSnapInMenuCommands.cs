/*
 * Adds a "Tag Editor..." command for documents. IsSupported decides when the command is offered.
 * Invoke gets a descriptor for the object, loads its entity by model id and id, and opens
 * TagController's modal tag editor on it.
 */
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Domain;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.SnapIn;
using CMS.Ui.Tag.Forms;
using CMS.Ui.Util;
using System.Windows.Forms;

namespace CMS.Ui.Tag
{
    public class TagSnapInMenuCommands : ISnapIn
    {
        #region ISnapIn Members

        public string Product
        {
            get { return string.Empty; }
        }

        public string Title
        {
            get { return "Tag Editor..."; }
        }

        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 1; }
        }

        public string IconName
        {
            get { return "Case"; }
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // Offered only when the "cms.doctag.snapin.enabled" setting is true (false if unset).
            // Shortcuts are excluded even though they pass the document type checks.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.doctag.snapin.enabled", false) && 
                  (obj is IDocumentInfo || obj is IDocumentInfoDescriptor) && !(obj is IDocumentShortcutInfo))
            {
                return true;
            }

            return false;
        }

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            TagController controller = new TagController();
            IDocumentInfoDescriptor doc = obj as IDocumentInfoDescriptor;
            // A plain IDocumentInfo is wrapped in a descriptor so ModelId and ID can be read the
            // same way for both accepted types.
            if (doc == null)
            {
                doc = new DocumentInfoDescriptor(obj as IDocumentInfo);
            }

            // ShowTagEditor blocks until the dialog closes and logs its own failures instead of
            // throwing, so Invoke still returns true.
            controller.ShowTagEditor(EntityUtil.Instance.FindByPrimaryKey(doc.ModelId, doc.ID, null));

            msg = string.Empty;
            return true;
        }

        #endregion
    }
}
