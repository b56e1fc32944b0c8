/*
 * Collects the period for the aging analysis cube from two date editors that the base class
 * creates through AddDate. ValidateParameters hands the check to ValidatePeriod, and GetCriteria
 * wraps the editors' dates in one Range.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Library.DataTypes;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes.Reporting;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace SelbeRa.SmartClient.Accounting.Report.Views
{
    /// <summary>The aging analysis cube's parameters: the period analysed.</summary>
    public class AgingAnalysisCubeParameterView : PlainReportParameterView
    {
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        public AgingAnalysisCubeParameterView()
        {
            startDateEdit = AddDate("From:", MonthStart.AddYears(-1));
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override bool ValidateParameters()
        {
            return ValidatePeriod(startDateEdit, endDateEdit);
        }

        public AgingAnalysisCubeCriteria GetCriteria()
        {
            // GetCriteria reads whatever the editors hold and checks nothing itself; the period is
            // only checked where ValidateParameters runs.
            return new AgingAnalysisCubeCriteria { Period = new Range<DateTime>(startDateEdit.DateTime, endDateEdit.DateTime) };
        }
    }
}
