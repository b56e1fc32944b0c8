/*
 * Lets the user choose a default folder for each registered distributable document type, and
 * stores those choices as one global configuration record. LoadSettings reads the saved
 * FilingConfig, lays its directories over the types that the IFileToDistributor service reports,
 * and binds the list to the grid built in the designer part. Commit reads the edited rows from
 * that list back into the filingConfig field and saves it under the same config key. LoadSettings
 * must run first, because Commit depends on both the field and the list it sets up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;

namespace CMS.EvlaLin.UI.ConfigView
{
    [SmartPart]
    public partial class FilingConfigView : BaseView, ISettingsItemView, ICommitableView
    {
        FilingConfigViewPresenter _presenter;
        IxmeVex.Jalravel.Interface.Config.FilingConfig filingConfig;
        public FilingConfigView()
        {
            InitializeComponent();
        }
        [CreateNew]
        public FilingConfigViewPresenter Presenter
        {
            set
            {
                _presenter = value;
                // Links the presenter back to this view so it can reach the view.
                _presenter.View = this;
            }
        }
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        #region Public Methods
        public void LoadSettings()
        {
            try
            {
                // If fetching or unpacking the stored record fails for any reason, a default
                // FilingConfig is used instead, so the grid still shows each type with its
                // registered directory.
                filingConfig = LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Unpack<IxmeVex.Jalravel.Interface.Config.FilingConfig>(
                    ConfigurationService?.GetConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "config://CMS.EvlaLin.UI.ConfigView/Filing", "Global", _presenter.Identity.UserID).ConfigData);
            }
            catch
            {
                filingConfig = new IxmeVex.Jalravel.Interface.Config.FilingConfig();
            }

            IDictionary<string, IxmeVex.Jalravel.Interface.Services.DistributableTypeInfo> typeMap = WorkItem.Services.Get<IxmeVex.Jalravel.Interface.Services.IFileToDistributor>().GetRegisteredItems();
            foreach(KeyValuePair<string, IxmeVex.Jalravel.Interface.Services.DistributableTypeInfo> kvp in typeMap)
            {
                // A saved entry wins by UniqueName. For example, saved {A: "D:\Docs"} with
                // registered types A and B gives A that folder, while B keeps its own Directory.
                if(filingConfig.DirectoryMap.ContainsKey(kvp.Value.UniqueName))
                {
                    kvp.Value.Directory = filingConfig.DirectoryMap[kvp.Value.UniqueName];
                }
            }
            // The data source is bound as a List because Commit casts it back to List.
            configBindingSource.DataSource = typeMap.Select(di => di.Value).ToList();
        }

        public void Cancel()
        {

        }

        public bool Commit()
        {
            try
            {
                (configBindingSource.DataSource as List<IxmeVex.Jalravel.Interface.Services.DistributableTypeInfo>).ForEach(dti =>
                    {
                        // Every row is written back, so a cleared folder replaces the old value.
                        // Whitespace is trimmed, and null stays null.
                        filingConfig.DirectoryMap[dti.UniqueName] = dti.Directory == null ? null : dti.Directory.Trim();
                    });
                ConfigurationService.SaveConfig(LANBEREX.Infrastructure.Domain.Constants.ConfigScopeType.Global, "config://CMS.EvlaLin.UI.ConfigView/Filing", "Global", LANBEREX.Infrastructure.Library.Configuration.ConfigurationUtils.Pack(filingConfig), LANBEREX.Infrastructure.Security.BDIdentity.GetCurrent().UserID);
            }
            catch
            {
                // Any failure, including a data source that is not the List set by LoadSettings,
                // returns false instead of throwing.
                return false;
            }
            return true;
        }
        #endregion

        #region ServiceDependencies
        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }
        #endregion
    }
}
