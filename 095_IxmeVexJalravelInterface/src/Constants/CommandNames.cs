/*
 * Command identifier strings kept as constants, so the code that raises a command and the code
 * that handles it share one value. Most values repeat the member name, but some differ from it or
 * carry a scheme prefix. Code that routes commands must therefore compare these values, not member
 * names.
 */
namespace IxmeVex.Jalravel.Interface.Constants
{
    public class CommandNames
    {
        public const string OnManageMatters             = "command://IxmeVex.OnManageMatters";
        /// <summary>
        /// For this member, the next one and OnMatterManagePermissions, the value lacks the On
        /// prefix that the member name has.
        /// </summary>
        public const string OnCreateJalravelEntity    = "CreateJalravelEntity";
        public const string OnCreateJalravelClient    = "CreateJalravelClient";
        public const string OnCreateNewEmployee         = "OnCreateNewEmployee";
        public const string OnMatterManagePermissions   = "MatterManagePermissions";
        public const string OnOpenTalneViaSettingsView = "OnOpenTalneViaSettingsView";
        public const string OnOpenAdminOptions = "OnOpenAdminOptions";
        public const string OnOpenTalneViaSummaryPage = "OnOpenTalneViaSummaryPage";
        public const string OnPreformOEFindCasesByName = "OnPreformOEFindCasesByName";
        public const string OnPreformOEFindCasesByDate = "OnPreformOEFindCasesByDate";
        public const string OnPreformOEFindCasesByReference = "OnPreformOEFindCasesByReference";
        public const string OnPreformOEFindCasesByInactivity = "OnPreformOEFindCasesByInactivity";
        public const string OnPreformOEFindDocumentsByName = "OnPreformOEFindDocumentsByName";
        public const string OnPreformOEFindDocumentsByOwner = "OnPreformOEFindDocumentsByOwner";
        public const string OnPreformOEFindDocumentsByStatus = "OnPreformOEFindDocumentsByStatus";
        public const string OnPreformOEFindDocumentsByContents = "OnPreformOEFindDocumentsByContents";
        public const string OnPreformOEFindDocumentsByCreateDate = "OnPreformOEFindDocumentsByCreateDate";
        /// <summary>
        /// The value lacks the By that the member name contains, so a string rebuilt from the name
        /// would not match it.
        /// </summary>
        public const string OnPreformOEFindDocumentsByModifyDate = "OnPreformOEFindDocumentsModifyDate";
        public const string OnPreformOEFindDocumentsByOwnerByDay = "OnPreformOEFindDocumentsByOwnerByDay";
        public const string OnPreformOEFindDocumentsByFindByTag = "OnPreformOEFindDocumentsByFindByTag";
        public const string OnPreformSubmitAProblemReport = "OnPreformSubmitAProblemReport";
        public const string OnPreformUserManual = "OnPreformUserManual";
        public const string OnPreformAbout = "OnPreformAbout";
        public const string OnOpenSummaryPage = "OnOpenSummaryPage";
        public const string OnDataManagementPage = "OnDataManagementPage";
        public const string OnRunReportPlugin = "OnRunReportPlugin";
    }
}
