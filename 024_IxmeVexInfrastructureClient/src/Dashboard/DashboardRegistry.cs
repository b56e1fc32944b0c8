/*
 * Holds the dashboard module and widget factories registered at start-up and creates instances
 * from them, checked against dashboard permissions. Registration stores a config per ID in
 * in-memory dictionaries, and a later registration under the same ID replaces the earlier one.
 * Creation calls the stored factory, adds the result to a WorkItem's Items, then either restores a
 * saved layout fetched from the dashboard service or seeds a default. Layout lookup, saving and
 * deletion go to the dashboard service, and GetLayout also attaches the layout's access-control
 * list from the profile service.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Collections;

using IxmeVex.Infrastructure.Client.Interface.Dashboard;
using IxmeVex.Infrastructure.Client.Views;
using IxmeVex.Infrastructure.Interface.Dashboard;
using IxmeVex.Infrastructure.Interface.Security;
using IxmeVex.Infrastructure.Service.Services;

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts;

namespace IxmeVex.Infrastructure.Client.Dashboard
{
    public class DashboardRegistry : IDashboardRegistry
    {
        [ServiceDependency]
        public IDashboardService DashboardService { set; get; }

        [ServiceDependency]
        public IProfileService ProfileService { set; get; }

        [ServiceDependency]
        public IEntityTranslatorService TranslatorService { set; get; }

        [ServiceDependency]
        public WorkItem WorkItem { set; get; }

        /// <summary>
        /// Writes through the indexer in the Register methods, so a repeated ID overwrites its
        /// entry instead of throwing.
        /// </summary>
        private IDictionary<string, DashboardModuleConfig> _modules;
        private IDictionary<string, DashboardWidgetConfig> _widgets;

        public DashboardRegistry()
        {
            _modules = new Dictionary<string, DashboardModuleConfig>();
            _widgets = new Dictionary<string, DashboardWidgetConfig>();
        }

        public DashboardModuleConfig RegisterModule(Func<IDashboardModule> factory, string moduleId)
        {
            var config = new DashboardModuleConfig(factory, moduleId);
            _modules[moduleId] = config;
            return config;
        }

        public DashboardWidgetConfig RegisterWidget<TWidget>(
            string displayName,
            Image icon = null)
            where TWidget : IDashboardWidget, new()
        {
            // Uses the widget type's full name as its ID, so registering the same type twice keeps
            // only the second config.
            return RegisterWidget<TWidget>(typeof(TWidget).FullName, displayName, icon);
        }

        public DashboardWidgetConfig RegisterWidget<TWidget>(
            string id,
            string displayName,
            Image icon = null)
            where TWidget : IDashboardWidget, new()
        {
            return RegisterWidget(() => new TWidget(), id, displayName, icon);
        }

        public DashboardWidgetConfig RegisterWidget(
            Func<IDashboardWidget> widget,
            string id,
            string displayName,
            Image icon = null)
        {
            var config = new DashboardWidgetConfig(widget, id, displayName, icon);
            _widgets[id] = config;
            return config;
        }

        public IList<DashboardWidgetConfig> FindWidgets()
        {
            // Lists only widgets whose per-ID permission is granted.
            return _widgets.Values
                .Where(c => new DashboardPermission(c.Id).IsGranted())
                .ToList();
        }

        /// <summary>
        /// Produces one module per module ID and layout name: a "Default" entry per registered
        /// module when the general dashboard permission is granted, plus one per saved layout from
        /// the service. Grouping by ID and name and taking Last makes a saved layout named
        /// "Default" replace the built-in default. For example, module "A" with saved layouts
        /// "Default" and "Sales" yields two modules, both restored from saved data; without the
        /// permission only saved layouts yield modules. ToList runs the factory side effects
        /// exactly once.
        /// </summary>
        public IList<IDashboardModule> CreateModules()
        {
            var modulePermission = new DashboardPermission();
            var modules = _modules
                .Where(_ => modulePermission.IsGranted())
                .Select(kv => new { kv.Key, Name = "Default", Config = kv.Value, Layout = (DashboardLayoutInfo)null })
                .Union(
                    _modules.SelectMany(
                        kv => DashboardService.FindLayouts(kv.Key).Select(
                            layout => new { kv.Key, Name = layout.Name, Config = kv.Value, Layout = layout })))
                .ToLookup(x => new { x.Key, x.Name })
                .Select(x => new
                {
                    ModuleId = x.Key.Key,
                    Config = x.Last().Config,
                    Layout = x.Last().Layout
                })
                .Select(x =>
                {
                    var module = x.Config.Factory();
                    module.ModuleId = x.ModuleId;
                    // Modules are added to the root WorkItem, whereas widgets go into this
                    // registry's own WorkItem.
                    WorkItem.RootWorkItem.Items.Add(module);
                    if (x.Layout != null)
                    {
                        ApplyLayout(x.Layout.LayoutID, module);
                    }
                    else
                    {
                        module.SeedLayout();
                    }
                    return module;
                })
                .ToList();

            return modules;
        }

        public IDashboardModule CreateModule(string moduleId, long layoutId)
        {
            // An unregistered moduleId throws from the dictionary indexer; a layoutId of 0 means
            // no saved layout, so the default is seeded.
            var module = _modules[moduleId].Factory();
            module.ModuleId = moduleId;
            WorkItem.RootWorkItem.Items.Add(module);
            if (layoutId != 0)
            {
                ApplyLayout(layoutId, module);
            }
            else
            {
                module.SeedLayout();
            }
            return module;
        }

        /// <summary>
        /// If the service finds no layout the module is left as created, without a seeded default.
        /// Every module passed in must be a Control for the casts to succeed; layout is suspended
        /// so the title and config changes cause one relayout at the end.
        /// </summary>
        private void ApplyLayout(long layoutId, IDashboardModule module)
        {
            var layout = DashboardService.GetLayout(layoutId);
            if (layout != null)
            {
                try
                {
                    ((Control)module).SuspendLayout();
                    module.LayoutId = layoutId;
                    module.Title = layout.Name;
                    module.Subtitle = layout.Subtitle;
                    module.RestoreConfig(layout.Data);
                }
                finally
                {
                    ((Control)module).ResumeLayout(true);
                }
            }
        }

        /// <summary>
        /// Unknown IDs throw, while a known ID without permission gets an EmptyWidget that still
        /// receives this config's ID, caption and data provider.
        /// </summary>
        public IDashboardWidget CreateWidget(string widgetId, string instanceId = null)
        {
            var permission = new DashboardPermission(widgetId);
            if (!_widgets.ContainsKey(widgetId))
            {
                throw new ArgumentOutOfRangeException("Cannot find widget with id: " + widgetId);
            }
            var config = _widgets[widgetId];

            IDashboardWidget instance = null;
            if (!permission.IsGranted())
            {
                instance = new EmptyWidget();
            }
            else
            {
                instance = config.Factory();
            }

            WorkItem.Items.Add(instance);

            // Control widgets remove themselves from the WorkItem when disposed; other widgets
            // stay in Items.
            if (instance is Control)
            {
                ((Control)instance).Disposed += delegate (object s, EventArgs e) { WorkItem.Items.Remove(instance); };
            }

            // A null instanceId gets a new GUID string; a given ID is used unchanged.
            instance.Id = instanceId ?? Guid.NewGuid().ToString();
            instance.WidgetId = widgetId;
            instance.Caption = config.DisplayName;
            if (config.DataProvider != null)
            {
                instance.DataProvider = config.DataProvider();
                WorkItem.Items.Add(instance.DataProvider);
            }
            return instance;
        }

        public IDashboardDataProvider CreateDataProvider(string widgetId)
        {
            if (!_widgets.ContainsKey(widgetId))
            {
                throw new ArgumentOutOfRangeException("Cannot find widget with id: " + widgetId);
            }
            // Each call creates a new provider and registers it in the WorkItem; the widget's
            // config must have a DataProvider factory set.
            var dataProvider = _widgets[widgetId].DataProvider();
            WorkItem.Items.Add(dataProvider);
            return dataProvider;
        }

        public DashboardLayoutData GetLayout(long layoutId)
        {
            var layout = DashboardService.GetLayout(layoutId);
            // Only a non-empty ACL GUID triggers the profile lookup; otherwise ACL stays as the
            // service returned it.
            if (layout.ACLGuid != null && layout.ACLGuid != Guid.Empty)
            {
                layout.ACL = TranslatorService.Translate<ResourceACL>(ProfileService.GetResourceACL(layout.ACLGuid.Value));
            }
            return layout;
        }

        public IList<DashboardLayoutInfo> FindLayouts(string moduleId)
        {
            // A null or blank moduleId returns a "Default" entry for each registered config, using
            // its Name, plus every saved layout for those names; Union drops only entries that
            // DashboardLayoutInfo's equality treats as the same.
            if (string.IsNullOrWhiteSpace(moduleId))
            {
                return _modules.Values.Select(
                        m => new DashboardLayoutInfo { ModuleId = m.Name, Name = "Default" }).Union(
                            _modules.Values.SelectMany(
                                v => DashboardService.FindLayouts(v.Name)))
                            .ToList();
            }
            return DashboardService.FindLayouts(moduleId);
        }

        public long SaveLayout(IDashboardModule module, DashboardLayoutData data)
        {
            return DashboardService.SaveLayout(data);
        }

        public void DeleteLayout(long layoutId)
        {
            DashboardService.DeleteLayout(layoutId);
        }
    }
}
