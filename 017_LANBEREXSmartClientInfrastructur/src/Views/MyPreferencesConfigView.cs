/*
 * Shows two check boxes for the nullable AutoLoginForWinAuth and OpenDashboardOnLogIn flags of the
 * user's infrastructure configuration, with values copied by hand rather than bound. It loads and
 * saves through InfrastructureConfigView's static helpers, so it shares one stored record with the
 * language settings. Commit must follow LoadSettings because it writes into the object loaded
 * there.
 */
using DevExpress.XtraEditors;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// The options window's "My Preferences": sign in with Windows automatically, open the dashboard at
    /// sign-in; kept in the user's infrastructure configuration.
    /// </summary>
    [SmartPart]
    public class MyPreferencesConfigView : BaseView, ISettingsItemView
    {
        private readonly CheckEdit autoLoginCheckEdit = new CheckEdit { Left = 10, Top = 10, Width = 360 };
        private readonly CheckEdit openDashboardCheckEdit = new CheckEdit { Left = 10, Top = 36, Width = 360 };
        private InfrastructureConfig config;

        public MyPreferencesConfigView()
        {
            autoLoginCheckEdit.Properties.Caption = "Sign in automatically with Windows authentication";
            openDashboardCheckEdit.Properties.Caption = "Open the dashboard when I sign in";
            Controls.Add(autoLoginCheckEdit);
            Controls.Add(openDashboardCheckEdit);
        }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        public void LoadSettings()
        {
            config = InfrastructureConfigView.LoadUserConfig(ConfigurationService);
            // An unset flag (null) shows as unchecked, so a freshly created config displays both
            // boxes clear.
            autoLoginCheckEdit.Checked = config.AutoLoginForWinAuth ?? false;
            openDashboardCheckEdit.Checked = config.OpenDashboardOnLogIn ?? false;
        }

        public bool Commit()
        {
            // Writes concrete true or false values, so once committed here the flags hold a value
            // instead of null.
            config.AutoLoginForWinAuth = autoLoginCheckEdit.Checked;
            config.OpenDashboardOnLogIn = openDashboardCheckEdit.Checked;
            // The whole object is saved, including DictionaryCulture as it was when LoadSettings
            // read it.
            InfrastructureConfigView.SaveUserConfig(ConfigurationService, config);
            return true;
        }

        public void Cancel()
        {
            // Reloading from the store replaces both the cached object and the boxes, so unsaved
            // changes are lost.
            LoadSettings();
        }
    }
}
