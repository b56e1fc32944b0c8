/*
 * Accounting settings page contract that combines the settings-item and commitable view roles with
 * its own ValidateChildren. Its data feeds are the accounting config with a string named
 * preCalcStatus, and a division.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAccountingConfigView : ISettingsItemView, ICommitableView
    {
        bool ValidateChildren();

        void UpdateData(AccountingConfig accountingConfig, string preCalcStatus);

        void UpdateData(AccountingDivision division);
    }
}
