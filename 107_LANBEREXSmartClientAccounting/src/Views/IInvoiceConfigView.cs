/*
 * Invoice settings page contract. One OnUpdateData overload takes the accounting config with
 * template variations, and the other takes a list of report classes.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IInvoiceConfigView : ISettingsItemView, ICommitableView
    {
        void OnUpdateData(AccountingConfig config, IList<ReportVariationInfo> templates);
        void OnUpdateData(IList<ReportClass> allReportClasses);
    }
}
