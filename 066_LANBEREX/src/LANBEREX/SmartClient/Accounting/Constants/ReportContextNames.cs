using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Constants
{
	/// <summary>
	/// Context names used by reports
	/// </summary>
	public class ReportContextNames : LANBEREX.SmartClient.BusinessCore.Interface.Constants.ReportContextNames
	{
		/// <summary>
		/// The unique ID of the Accounting.Invoice business entity.
		/// A value of type System.Int64.
		/// </summary>
		public const string InvoiceID		= "InvoiceID";
        
        /// <summary>
        /// The unique ID of the Accounting.TrustLedger business entity.
        /// A value of type System.Int64.
        /// </summary>
        public const string TrustLedgerID = "TrustLedgerID";

        /// <summary>
        /// The unique ID of the Accounting.OfficeLedger business entity.
        /// A value of type System.Int64.
        /// </summary>
        public const string OfficeLedgerID = "OfficeLedgerID";
        /// <summary>
        /// The unique ID of the Accounting.InvoiceTemplate business entity.
        /// A value of type System.Int64.
        /// </summary>
        public const string InvoiceTemplateID = "InvoiceTemplateID";

        #region #405
        /// <summary>
        /// Must stay equal to the literal key that PaymentSignatureReportController reads and
        /// writes in context state; changing only one side silently drops the passed data.
        /// </summary>
        public const string PaymentSignatureReportData = "PaymentSignatureReportData";
        #endregion
	}
}
