/*
 * Defines three dictation snap-ins with the same title, all gated by the same setting, which
 * defaults to off. They differ in target: a case descriptor, a document, or the IClientInfo type
 * object itself. Each passes SpeechwriteUtil.NewDictation a case (or null) and a document Guid,
 * where Guid.Empty makes the user pick a document.
 */
using System;
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Config;
using CMS.Ui.SnapIn;
using CMS.Ui.Util;
using CMS.Business.Util;
using System.Web;
using CMS.Business.Case;

namespace CMS.Ralvebex.Ui
{
    public class SpeechwriteSnapIn : ISnapIn
    {
        public string Product => string.Empty;
        public string Title => "New Speechwrite Dictation";
        public int Group => 1;
        public int Importance => 1;
        public string IconName => string.Empty;

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            CMS.Business.DataDriven.ICaseInfoDescriptor des = obj as CMS.Business.DataDriven.ICaseInfoDescriptor;

            // Guid.Empty makes NewDictation show the document picker first.
            new SpeechwriteUtil().NewDictation(des, Guid.Empty);

            msg = string.Empty;
            return true;
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            return CMSConfigurationSettings.GetConfigBoolean("cms.integrations.speechwrite.enabled", false) &&
                   obj is CMS.Business.DataDriven.ICaseInfoDescriptor;
        }
    }

    public class SpeechwriteDocumentSnapIn : ISnapIn
    {
        public string Product => string.Empty;
        public string Title => "New Speechwrite Dictation";
        public int Group => 1;
        public int Importance => 1;
        public string IconName => string.Empty;

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            IDocumentInfo docInfo = obj as IDocumentInfo;
            // The document is fetched again by ID from the master session, and its attribute is
            // read from that copy.
            IDocumentInfo activeDocument = DocumentMgmtSessionSingleton.MasterSession.GetDocument(docInfo.ID);
            // The case comes from the document's InfoID, so the dictation carries that case's
            // reference and name.
            CMS.Business.DataDriven.ICaseInfoDescriptor des =
                DDCaseMgmtSession.Session.GetCaseDescriptorById(docInfo.InfoID);

            // The document's "cloud.uniqueid" attribute may hold a Guid or its text form; otherwise no document is preset.
            object rawId = activeDocument.GetAttributeForRole("cloud.uniqueid")?.Value;
            Guid id;
            if (rawId is Guid)
                id = (Guid)rawId;
            else if (rawId == null || !Guid.TryParse(rawId.ToString(), out id))
                id = Guid.Empty;

            // A non-empty id skips the picker and uses this document directly.
            new SpeechwriteUtil().NewDictation(des, id);

            msg = string.Empty;
            return true;
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            return CMSConfigurationSettings.GetConfigBoolean("cms.integrations.speechwrite.enabled", false) &&
                   obj is IDocumentInfo;
        }
    }

    public class SpeechwriteGeneralSnapIn : ISnapIn
    {
        public string Product => string.Empty;
        public string Title => "New Speechwrite Dictation";
        public int Group => 1;
        public int Importance => 1;
        public string IconName => string.Empty;

        public bool Invoke(ref object obj, CMS.Business.User.IUserInfo userInfo, out string msg)
        {
            // A null case sends empty subject ID and name values.
            new SpeechwriteUtil().NewDictation(null, Guid.Empty);

            msg = string.Empty;
            return true;
        }

        public bool IsSupported(object obj, CMS.Business.User.IUserInfo userInfo)
        {
            // obj is compared with the Type object, not checked as an instance, so this applies
            // only when the caller passes typeof(IClientInfo) itself.
            return CMSConfigurationSettings.GetConfigBoolean("cms.integrations.speechwrite.enabled", false) &&
                   obj == typeof(CMS.Business.Client.IClientInfo);
        }
    }
}
