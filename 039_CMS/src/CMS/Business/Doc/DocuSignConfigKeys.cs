/*
 * Defines DocuSign configuration key names, with a false default constant for each of the two
 * boolean settings, test mode and enabled.
 */
using System;

namespace CMS.Business.Doc
{
    public static class DocuSignConfigKeys
    {
        public const String CMS_DOCUSIGN_TEST_MODE = "cms.docusign.test.mode";
        public const Boolean CMS_DOCUSIGN_TEST_MODE_DEFAULT = false;
        /// <summary>
        /// The enabled flag sits under the cms.doc.menu prefix, unlike the other cms.docusign keys.
        /// </summary>
        public const String CMS_DOCUSIGN_ENABLED = "cms.doc.menu.docusign.enabled";
        public const Boolean CMS_DOCUSIGN_ENABLED_DEFAULT = false;
        public const String CMS_DOCUSIGN_ACCOUNTID = "cms.docusign.accountid";
        public const String CMS_DOCUSIGN_INTEGRATIONID = "cms.docusign.integrationid";
        public const String CMS_DOCUSIGN_APIUSERID = "cms.docusign.api.userid";
        public const String CMS_DOCUSIGN_SENDEREMAILADDRESS = "cms.docusign.api.useremail";
        public const String CMS_DOCUSIGN_REDIRECTURL = "cms.docusign.redirect.url";
        public const String CMS_DOCUSIGN_BASEURI = "cms.docusign.base.uri";
    }
}
