/*
 * Flat display row for one posting, pairing its date, reference and account details with debit and
 * credit amounts and a narrative.
 */
using System;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class AuditTrailUiDataRow
    {
		public DateTime Date { get; set; }
		public string PostingReference { get; set; }
		public string AccountCode { get; set; }
		public string AccountName { get; set; }
		public decimal Debit { get; set; }
		public decimal Credit { get; set; }
		public string Narrative { get; set; }
	}
}
