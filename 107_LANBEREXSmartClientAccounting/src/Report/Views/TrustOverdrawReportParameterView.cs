/*
 * Offers only trust journals and a period, and sends them as trust overdraw criteria.
 */
using System;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
    /// <summary>The trust overdraw report's parameters: the trust journal and the period.</summary>
    [SmartPart]
    public class TrustOverdrawReportParameterView : ReportParametersPanel
    {
        public TrustOverdrawReportParameterView() : base(true, JournalType.Trust, false, true)
        {
        }

        public TrustOverdrawReportCriteria GetCriteria()
        {
            return new TrustOverdrawReportCriteria
            {
                JournalID = JournalID,
                Period = new Range<DateTime?>(FromDateEdit.DateTime.Date, ToDateEdit.DateTime.Date)
            };
        }
    }
}
