using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Accounting.Constants;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// The user's accounting settings page: time entry and notification preferences of the signed-in
    /// user's accounting configuration (the one the time entry screens and the notifications read);
    /// Commit stores it, keeping what the page does not show (row styles, saved searches).
    /// </summary>
    [SmartPart]
    public class AccountingUserConfigView : BaseView, ISettingsItemView
    {
        private AccountingUserConfig config;
        private readonly SpinEdit autoSaveIntervalSpinEdit = new SpinEdit { Dock = DockStyle.Top };
        private readonly CheckEdit autoFinaliseCheckEdit = new CheckEdit { Text = "Finalise time entries automatically", Dock = DockStyle.Top };
        private readonly CheckEdit newItemRowAtBottomCheckEdit = new CheckEdit { Text = "New entry row at the bottom", Dock = DockStyle.Top };
        private readonly CheckEdit autoStartTimerCheckEdit = new CheckEdit { Text = "Start the timer of a new entry", Dock = DockStyle.Top };
        private readonly CheckEdit alternatingRowsCheckEdit = new CheckEdit { Text = "No alternating row colours", Dock = DockStyle.Top };
        private readonly CheckEdit requisitionNotificationsCheckEdit = new CheckEdit { Text = "No payment requisition notifications", Dock = DockStyle.Top };
        private readonly CheckEdit approvalNotificationsCheckEdit = new CheckEdit { Text = "No notifications of requisitions to approve", Dock = DockStyle.Top };
        private readonly CheckEdit budgetNotificationsCheckEdit = new CheckEdit { Text = "No budget threshold notifications", Dock = DockStyle.Top };

        public AccountingUserConfigView()
        {
            Controls.AddRange(new Control[] { budgetNotificationsCheckEdit, approvalNotificationsCheckEdit, requisitionNotificationsCheckEdit,
                alternatingRowsCheckEdit, autoStartTimerCheckEdit, newItemRowAtBottomCheckEdit, autoFinaliseCheckEdit,
                autoSaveIntervalSpinEdit, new LabelControl { Text = "Auto-save time entries every (minutes, 0 for never):", Dock = DockStyle.Top } });
        }

        public void LoadSettings()
        {
            ConfigurationSetting setting = ConfigurationService.GetConfig(ConfigScopeType.User, ConfigurationNames.UserConfig, "Global", BDIdentity.GetCurrent().UserID);
            config = setting == null || string.IsNullOrEmpty(setting.ConfigData) ? new AccountingUserConfig() : ConfigurationUtils.Unpack<AccountingUserConfig>(setting.ConfigData);
            autoSaveIntervalSpinEdit.EditValue = (decimal)(config.WorkItemEntriesAutoSaveInterval ?? 0);
            autoFinaliseCheckEdit.Checked = config.AutoFinaliseEntries;
            newItemRowAtBottomCheckEdit.Checked = config.NewItemRowAtBottom;
            autoStartTimerCheckEdit.Checked = config.AutoStartTimer;
            alternatingRowsCheckEdit.Checked = config.DisableAlternatingColourRows;
            requisitionNotificationsCheckEdit.Checked = config.DisableAllRequisitionNotifications;
            approvalNotificationsCheckEdit.Checked = config.DisableRequisitionNotificationsForApproval;
            budgetNotificationsCheckEdit.Checked = config.DisableBudgetThresholdNotifications;
        }

        public bool Commit()
        {
            int interval = (int)(decimal)autoSaveIntervalSpinEdit.EditValue;
            config.WorkItemEntriesAutoSaveInterval = interval > 0 ? interval : null;
            config.AutoFinaliseEntries = autoFinaliseCheckEdit.Checked;
            config.NewItemRowAtBottom = newItemRowAtBottomCheckEdit.Checked;
            config.AutoStartTimer = autoStartTimerCheckEdit.Checked;
            config.DisableAlternatingColourRows = alternatingRowsCheckEdit.Checked;
            config.DisableAllRequisitionNotifications = requisitionNotificationsCheckEdit.Checked;
            config.DisableRequisitionNotificationsForApproval = approvalNotificationsCheckEdit.Checked;
            config.DisableBudgetThresholdNotifications = budgetNotificationsCheckEdit.Checked;
            ConfigurationService.SaveConfig(ConfigScopeType.User, ConfigurationNames.UserConfig, "Global", ConfigurationUtils.Pack(config), BDIdentity.GetCurrent().UserID);
            return true;
        }

        public void Cancel()
        {
            LoadSettings();
        }
    }
}
