/*
 * Shows four trust rules of the accounting configuration as check boxes and saves them back.
 * LoadSettings reads the configuration through the accounting service, or starts a new one if none
 * comes back, and copies its four flags into the boxes. Commit copies the boxes back into that
 * same object and saves it through the client accounting service, so the configuration's other
 * settings are sent back as they were read. Cancel reloads.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Accounting.Interface.Configuration;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The trust settings page (under the accounting "General" page): the trust rules of the
    /// accounting configuration; Commit saves the configuration.
    /// </summary>
    [SmartPart]
    public class AccountingTrustConfigView : BaseView, ISettingsItemView
    {
        /// <summary>
        /// Held from LoadSettings until Commit. Commit writes into it, so LoadSettings must have
        /// run first.
        /// </summary>
        private AccountingConfig config;
        private readonly CheckEdit preventOverdrawnTrustCheckEdit = new CheckEdit { Text = "Prevent an overdrawn trust account", Dock = DockStyle.Top };
        private readonly CheckEdit preventOverdrawnClientCheckEdit = new CheckEdit { Text = "Prevent an overdrawn client (matter trust) ledger", Dock = DockStyle.Top };
        private readonly CheckEdit receiptUnpaidDisbursementCheckEdit = new CheckEdit { Text = "Allow receipting unpaid disbursements from trust", Dock = DockStyle.Top };
        private readonly CheckEdit investmentReconciliationCheckEdit = new CheckEdit { Text = "Allow reconciling controlled money (investment) accounts", Dock = DockStyle.Top };

        public AccountingTrustConfigView()
        {
            // The boxes are listed in reverse because, among top-docked controls, the last one
            // listed sits highest. They therefore appear in the order of the fields above.
            Controls.AddRange(new Control[] { investmentReconciliationCheckEdit, receiptUnpaidDisbursementCheckEdit, preventOverdrawnClientCheckEdit, preventOverdrawnTrustCheckEdit });
        }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        public void LoadSettings()
        {
            // When no configuration comes back, a new one with its default values fills the boxes.
            config = AccountingService.GetAccountingConfig() ?? new AccountingConfig();
            preventOverdrawnTrustCheckEdit.Checked = config.PreventOverdrawnTrustAccount;
            preventOverdrawnClientCheckEdit.Checked = config.PreventOverdrawnClientAccount;
            receiptUnpaidDisbursementCheckEdit.Checked = config.AllowReceiptOfUnpaidDisbursementFromTrust;
            investmentReconciliationCheckEdit.Checked = config.AllowInvesmentCMAReconciliation;
        }

        public bool Commit()
        {
            config.PreventOverdrawnTrustAccount = preventOverdrawnTrustCheckEdit.Checked;
            config.PreventOverdrawnClientAccount = preventOverdrawnClientCheckEdit.Checked;
            config.AllowReceiptOfUnpaidDisbursementFromTrust = receiptUnpaidDisbursementCheckEdit.Checked;
            config.AllowInvesmentCMAReconciliation = investmentReconciliationCheckEdit.Checked;
            AccountingClientService.SaveAccountingConfig(config);
            // Always reports success to the settings host.
            return true;
        }

        public void Cancel()
        {
            // Reading again replaces the held configuration and resets every box, dropping unsaved
            // changes.
            LoadSettings();
        }
    }
}
