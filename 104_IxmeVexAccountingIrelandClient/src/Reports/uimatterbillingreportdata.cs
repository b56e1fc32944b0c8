/*
 * Pairs the raw matters summary result with its matters translated into UI summaries, so the
 * report gets them as one object.
 */
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting;
using System.Collections.Generic;

namespace IxmeVex.Accounting.Ireland.Client.Reports
{
    public class UIMatterBillingReportData
    {
        public MattersSummaryReportData ReportData { get; set; }
        public IList<UIMatterAccountSummary> MatterSummaries { get; set; }
    }
}
