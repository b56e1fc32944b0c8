/*
 * Declares a report that inherits all its behaviour from InvoiceListReport, adding no members of
 * its own.
 */
using System.Drawing.Printing;
using System.Windows.Forms;
using DevExpress.XtraPrinting;
using SelbeRa.SmartClient.Accounting.Report.Reports;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
	#region AdvancedInvoiceListReport
	/// <summary>
	/// Summary description for AdvancedInvoiceListReport.
	/// </summary>
	public class AdvancedInvoiceListReport : InvoiceListReport
	{
		/// <summary>
		/// Only chains to the base parameterless constructor.
		/// </summary>
		public AdvancedInvoiceListReport() : base()
		{
		}
	} 
	#endregion //AdvancedInvoiceListReport
}
