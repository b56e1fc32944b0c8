/*
 * Collects the period analysed by the fee analysis cube from two base-class date editors. The
 * period is checked through ValidatePeriod and returned as one Range in a FeeAnalysisCubeCriteria.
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
    /// <summary>The fee analysis cube's parameters: the period analysed.</summary>
    public class FeeAnalysisCubeParameterView : PlainReportParameterView
    {
        private readonly DateEdit startDateEdit;
        private readonly DateEdit endDateEdit;

        public FeeAnalysisCubeParameterView()
        {
            // The From default lies one year before MonthStart, a longer default span than the
            // report views that start at MonthStart.
            startDateEdit = AddDate("From:", MonthStart.AddYears(-1));
            endDateEdit = AddDate("To:", DateTime.Today);
        }

        protected override bool ValidateParameters()
        {
            return ValidatePeriod(startDateEdit, endDateEdit);
        }

        public FeeAnalysisCubeCriteria GetCriteria()
        {
            // The editors are read at the moment GetCriteria is called; nothing is cached between
            // calls.
            return new FeeAnalysisCubeCriteria { Period = new Range<DateTime>(startDateEdit.DateTime, endDateEdit.DateTime) };
        }
    }
}
