/*
 * Report snap-in in the Risk category that generates a conflict check document through
 * ConflictCheckUtil and opens it. IsSupported depends only on the legacy reports configuration
 * flag.
 */
using System;
using CMS.Config;
using CMS.Ui.Reports.Forms;
using CMS.Business.User;
using CMS.Ui.Reports.SnapIn;
using CMS.Ui.Forms.Doc;
using CMS.Documents.Legacy.UI;

namespace CMS.Ui.Reports
{
    public class ConflictCheckReportSnapIn : IReportSnapIn
    {
        public string Category
        {
            get
            {
                return "Risk";
            }
        }

        public int Group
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
                return String.Empty;
            }
        }

        public int Importance
        {
            get
            {
                return 1;
            }
        }

        public bool Invoke(IUserInfo userInfo, ReportPreviewControl previewControl)
        {
            ConflictCheckUtil oHelper = new ConflictCheckUtil();
            // The string returned by CreateConflictCheck is handed straight to
            // DocumentOpenHelper.OpenDocument. No exception is caught here, so any failure
            // propagates to the caller instead of producing false.
            string oGeneratedDoc = oHelper.CreateConflictCheck();
            DocumentOpenHelper.OpenDocument(oGeneratedDoc);
            return true;
        }

        public bool IsSupported(IUserInfo userInfo)
        {
            // The user info is not consulted, so every user gets the same answer.
            return CMSConfigurationSettings.GetConfigBoolean(CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED, CMSDocumentsLegacyUiLibraryConfigKeys.LEGACY_REPORTS_ENABLED_DEFAULT);
        }

        public string Title
        {
            get
            {
                return "Conflict Check";
            }
        }
    }
}
