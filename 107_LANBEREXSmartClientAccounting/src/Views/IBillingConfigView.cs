/*
 * Billing settings page contract, a settings item that can commit, with its own validation. Its
 * single data feed carries the accounting config, the invoice number sequence and office surcharge
 * settings.
 */
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IBillingConfigView : ISettingsItemView, ICommitableView
    {
        bool ValidateChildren();

        void UpdateData(AccountingConfig accountingConfig, NumberSequence invoiceNumberSequence, OfficeSurchargeConfig officeSurchargeConfig);
    }
}
