/*
 * Carries the start and end dates of a report period together with a list of rows.
 */
using System;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class AuditTrailUiData
    {
		public DateTime PeriodStart { get; set; }
		public DateTime PeriodEnd { get; set; }
		public List<AuditTrailUiDataRow> Rows { get; set; }
	}
}
