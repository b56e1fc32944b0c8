/*
 * Holds report data for display as plain settable properties, with no logic of their own. The
 * header type carries the filter names, a From–To range and the rows. Each row type carries one
 * dated entry's identifiers, names and decimal amounts.
 */
using System;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
	public class FeesReceivedReportUiData
	{
		public string ClientName { get; set; }
		public string MatterName { get; set; }
		public string FeeEarnerName { get; set; }
		public string DepartmentName { get; set; }
		public string MatterCategory { get; set; }
		public string ClientLabel { get; set; }
		public DateTime From { get; set; }
		public DateTime To { get; set; }
		/// <summary>
		/// Nothing here creates the list, so it stays null until assigned.
		/// </summary>
		public List<FeesReeivedReportUiDataRow> Rows { get; set; }
	}

	public class FeesReeivedReportUiDataRow
	{
		public DateTime Date { get; set; }
		/// <summary>
		/// Nullable, so a row may have no fee earner id while still carrying a FeeEarnerName
		/// string.
		/// </summary>
		public long? FeeEarner { get; set; }
		public string FeeEarnerName { get; set; }
		public string InvoiceNumber { get; set; }
		public string Worktype { get; set; }
		public string Department { get; set; }
		public string ClientNumber { get; set; }
		public string MatterNumber { get; set; }
		public string ClientName { get; set; }
		public string MatterName { get; set; }
		public decimal FeesCreditNoteDiscount { get; set; }
		public decimal Disbursements { get; set; }
		public decimal CostRecovery { get; set; }
		public decimal VAT { get; set; }
	}
}
