/*
 * Shows one combo box of three culture names for the spelling dictionary and keeps the choice in
 * the user-scoped configuration record stored under ConfigName. LoadSettings reads the record and
 * fills the combo box. Commit copies the combo box back into the same object and saves it. Cancel
 * simply reloads, which drops unsaved edits. The static LoadUserConfig and SaveUserConfig pair is
 * shared with MyPreferencesConfigView, so both views read and write one InfrastructureConfig
 * shape, and each save writes back every field of it.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Configurations;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace LANBEREX.SmartClient.Infrastructure.Module.Views
{
    /// <summary>
    /// The options window's "Language Settings": the spelling dictionary's culture, kept in the user's
    /// infrastructure configuration.
    /// </summary>
    [SmartPart]
    public class InfrastructureConfigView : BaseView, ISettingsItemView
    {
        /// <summary>
        /// Key of the user's configuration record; load and save both pass it, so a changed value
        /// reads a different record than the one earlier saves wrote.
        /// </summary>
        public const string ConfigName = "config://LANBEREX.SmartClient.Infrastructure/InfrastructureConfig";

        private readonly ComboBoxEdit dictionaryCultureComboBox = new ComboBoxEdit { Left = 140, Top = 10, Width = 160 };
        /// <summary>
        /// Set by LoadSettings; Commit writes into it, so LoadSettings must run before Commit or
        /// Commit dereferences null.
        /// </summary>
        private InfrastructureConfig config;

        public InfrastructureConfigView()
        {
            dictionaryCultureComboBox.Properties.Items.AddRange(new object[] { "en-AU", "en-GB", "en-US" });
            Controls.Add(new LabelControl { Text = "Spelling dictionary:", Left = 10, Top = 13 });
            Controls.Add(dictionaryCultureComboBox);
        }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        public void LoadSettings()
        {
            config = LoadUserConfig(ConfigurationService);
            dictionaryCultureComboBox.EditValue = config.DictionaryCulture;
        }

        public bool Commit()
        {
            // When EditValue is null or not a string, the as cast stores null rather than
            // throwing.
            config.DictionaryCulture = dictionaryCultureComboBox.EditValue as string;
            SaveUserConfig(ConfigurationService, config);
            return true;
        }

        public void Cancel()
        {
            LoadSettings();
        }

        /// <summary>The user's infrastructure configuration, or a new one.</summary>
        internal static InfrastructureConfig LoadUserConfig(IConfigurationService configurationService)
        {
            // The record is looked up by user scope, key, the "Global" argument and the signed-in
            // user's ID, so each user has a separate record.
            ConfigurationSetting setting = configurationService.GetConfig(ConfigScopeType.User, ConfigName, "Global", BDIdentity.GetCurrent().UserID);
            // A missing record or empty ConfigData skips unpacking, and a null unpack result is
            // replaced below, so callers always get an object.
            InfrastructureConfig config = setting == null || string.IsNullOrEmpty(setting.ConfigData)
                ? null
                : ConfigurationUtils.Unpack<InfrastructureConfig>(setting.ConfigData);
            return config ?? new InfrastructureConfig();
        }

        internal static void SaveUserConfig(IConfigurationService configurationService, InfrastructureConfig config)
        {
            // The whole object is packed, so fields this caller did not touch are saved with the
            // values they had when it was loaded.
            configurationService.SaveConfig(ConfigScopeType.User, ConfigName, "Global", ConfigurationUtils.Pack(config), BDIdentity.GetCurrent().UserID);
        }
    }
}
