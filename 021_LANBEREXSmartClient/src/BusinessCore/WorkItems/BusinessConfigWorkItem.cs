/*
 * Loads the business core configuration from the injected service into this WorkItem's State when
 * the WorkItem runs. For users in the Accountant or Administrator role, it also finds or creates a
 * "Business" entry in the shared settings list and adds four child settings views to it, skipping
 * any whose name is already there. SaveBusinessCoreConfig sends the configuration held in State
 * back through the service and stores the returned object. The BusinessCoreConfig property reads
 * that same State slot, so both methods see the config loaded at run start or last saved.
 */
using LANBEREX.BusinessCore.Interface.Configuration;
using LANBEREX.Infrastructure.Resources;
using LANBEREX.SmartClient.BusinessCore.Views;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;
using Microsoft.Practices.CompositeUI.EventBroker;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;

namespace LANBEREX.SmartClient.BusinessCore.WorkItems
{
    /// <summary>
    /// WorkItem to interact with Business Config
    /// </summary>
    public class BusinessConfigWorkItem : WorkItem
    {
        /// <summary>
        /// State key under which the loaded or saved BusinessCoreConfig is kept; both the property
        /// getter and the save method depend on it.
        /// </summary>
        const string StateKeyBusinessCoreConfig = "StateKeyBusinessCoreConfig";

        /// <summary>
        /// Settings list passed in by the caller; OnRunStarted adds to it in place, so the caller's
        /// list gains the "Business" entry.
        /// </summary>
        private IList<SettingsViewItem> parent;

        /// <summary>
        /// Constructor method
        /// </summary>
        /// <param name="parent"></param>
        public BusinessConfigWorkItem(IList<SettingsViewItem> parent)
        {
            this.parent = parent;
        }

        /// <summary>
        /// Loads the business configuration and adds the business settings items
        /// </summary>
        protected override void OnRunStarted()
        {
            try
            {
                // The config is fetched for every user, before the role check, so
                // BusinessCoreConfig is available even when no settings items are added.
                State[StateKeyBusinessCoreConfig] = BusinessCoreService.GetBusinessCoreConfig();

                if (Thread.CurrentPrincipal.IsInRole("Accountant")
                    || Thread.CurrentPrincipal.IsInRole("Administrator"))
                {
                    const string parentName = "Business";
                    // Looks up the "Business" entry by exact name; if an earlier run already
                    // created it, it is reused instead of duplicated.
                    SettingsViewItem item = parent.Where(sv => sv.Name == parentName).FirstOrDefault();
                    if (item == null)
                    {
                        item = new SettingsViewItem { Name = parentName, Glyph = IconResources.FirmDetails_32 };
                        parent.Add(item);
                    }

                    var bdcConfigItemId = "Business Divisions";
                    // Each child is added only when no child of that name exists, so running again
                    // over the same list adds no duplicates. If ChildItems is null, all four
                    // children are skipped.
                    if (item.ChildItems != null && item.ChildItems.Count(ci => ci.Name == bdcConfigItemId) == 0)
                    {
                        item.ChildItems.Add(new SettingsViewItem
                        {
                            Name = bdcConfigItemId,
                            SmartPart = SmartParts.AddNew<DivisionsConfigView>()
                        });
                    }

                    const string firmDetailsId = "Firm Details";
                    if (item.ChildItems != null && item.ChildItems.Count(ci => ci.Name == firmDetailsId) == 0)
                    {
                        item.ChildItems.Add(new SettingsViewItem
                        {
                            Name = firmDetailsId,
                            SmartPart = SmartParts.AddNew<FirmDetailsConfigView>(),
                            Glyph = IconResources.FirmDetails_32
                        });
                    }

                    const string matterPropertiesName = "Matter Properties";
                    if (item.ChildItems != null && item.ChildItems.Count(ci => ci.Name == matterPropertiesName) == 0)
                    {
                        // The view is created in this WorkItem's SmartParts collection before
                        // being attached to the settings item.
                        IPropertyEditView view = SmartParts.AddNew<PropertyEditView>();
                        item.ChildItems.Add(new SettingsViewItem
                        {
                            Name = matterPropertiesName,
                            SmartPart = view
                        });
                    }

                    const string associationTypesName = "Association Types";
                    if (item.ChildItems != null && item.ChildItems.Count(ci => ci.Name == associationTypesName) == 0)
                    {
                        item.ChildItems.Add(new SettingsViewItem
                        {
                            Name = associationTypesName,
                            SmartPart = SmartParts.AddNew<AssociationTypeConfigView>()
                        });
                    }
                    
                }

                // The base run is reached only after loading and item creation succeed.
                base.OnRunStarted();

            }
            catch
            {
                // On any failure, including a failed service call, the WorkItem disposes itself
                // and the exception is rethrown to the caller.
                Dispose();
                throw;
            }
        }

        /// <summary>
        /// Saves the business core config
        /// </summary>
        public void SaveBusinessCoreConfig()
        {
            // Nothing is saved when no config is held in State.
            if (BusinessCoreConfig == null)
                return;

            // The object returned by the service replaces the one in State, so later reads of
            // BusinessCoreConfig see the saved result.
            BusinessCoreConfig businessCoreConfig = BusinessCoreService.SaveBusinessCoreConfig(BusinessCoreConfig);
            State[StateKeyBusinessCoreConfig] = businessCoreConfig;
        }

        /// <summary>
        /// Configuration object for the business core
        /// </summary>
        public BusinessCoreConfig BusinessCoreConfig
        {
            // Cast from the untyped State slot; this throws if something other than a
            // BusinessCoreConfig is stored under the key.
            get { return (BusinessCoreConfig)State[StateKeyBusinessCoreConfig]; }
        }

        /// <summary>
        /// Service requirement BusinessCore service
        /// </summary>
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService
        {
            get;
            set;
        }

        [ServiceDependency]
        public IConfigurationService ConfigurationService
        {
            get;
            set;
        }
    }
}
