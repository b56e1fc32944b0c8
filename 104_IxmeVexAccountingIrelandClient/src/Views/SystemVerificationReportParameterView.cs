/*
 * Offers one as-at date editor that defaults to today. It checks only that the editor holds a
 * value, then passes the date as ActivityPeriodEnd in IrishMattersReportCriteria.
 */
using System;
using DevExpress.XtraEditors;
using IxmeVex.Accounting.Ireland.Client.Reports;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Report.Views;

namespace IxmeVex.Accounting.Ireland.Client.Views
{
    /// <summary>
    /// The system verification report's parameters: the date the ledgers and their ageing are compared at.
    /// </summary>
    [SmartPart]
    public class SystemVerificationReportParameterView : PlainReportParameterView
    {
        private readonly DateEdit asAtDateEdit;

        public SystemVerificationReportParameterView()
        {
            asAtDateEdit = AddDate("As at:", DateTime.Today);
        }

        protected override bool ValidateParameters()
        {
            // A cleared editor has a null EditValue; the message is shown beside it and false is
            // returned.
            if (asAtDateEdit.EditValue != null)
                return true;
            ErrorProvider.SetError(asAtDateEdit, "Please specify a valid date");
            return false;
        }

        public IrishMattersReportCriteria GetCriteria()
        {
            return new IrishMattersReportCriteria { ActivityPeriodEnd = asAtDateEdit.DateTime };
        }
    }
}
