using System;

namespace CMS.Ui.OE.DD.Object
{
	/// <summary>
	/// Summary description for CMSOEObjectUiLibraryConfigKeys.
	/// </summary>
	public static class CMSOEObjectUiLibraryConfigKeys
	{

        /// <summary>
        /// Settings key; its default is the constant below.
        /// </summary>
        public const string CMS_RISK_PRINT__EXCEL = "cms.risk.print.excel";

        /// <summary>
        /// The default action when viewing risks, if true then by default the excel is opened as opposed to the xml and stylesheet
        /// </summary>
        public const bool CMS_RISK_PRINT_EXCEL_DEFAULT_ACTION = true;

        /// <summary>
        /// Settings key; its default is the constant below.
        /// </summary>
        public const string CMS_DD_FIRM_ON = "cms.dd.firm.on";

        /// <summary>
        /// Used for the firm tentative feature
        /// </summary>
        public const bool CMS_DD_FIRM_ON_VALUE = true;

		public const string CMS_PAGED_CONTACT_LIST_SIZE = "cms.paged.contact.list.size";
		/// <summary>
		/// Default number of contacts per page when the size setting is absent.
		/// </summary>
		public const int CMS_PAGED_CONTACT_LIST_SIZE_DEFAULT = 15;
	}
}
