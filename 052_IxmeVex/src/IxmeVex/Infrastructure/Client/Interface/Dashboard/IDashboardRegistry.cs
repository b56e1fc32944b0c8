using IxmeVex.Infrastructure.Interface.Dashboard;
using System;
using System.Drawing;
using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Client.Interface.Dashboard
{
    /// <summary>
    /// A registry responsible for retaining references to Widgets and Dashboard Modules, as well as creating new instances of the same.
    /// Note that most Dashboard Modules will need to register one or more widgets.
    /// </summary>
    public interface IDashboardRegistry
    {
        /// <summary>
        /// Registers a Dashboard Module. Modules describe the overall layout of a dashboard, and are responsible for instantiating specific widgets.
        /// </summary>
        /// <param name="factory">The factory used to instantiate this Module.</param>
        /// <param name="moduleId">The name of this module.</param>
        /// <returns></returns>
        DashboardModuleConfig RegisterModule(Func<IDashboardModule> factory, string moduleId);

        /// <summary>
        /// Registers a Dashboard Widget.
        /// </summary>
        /// <typeparam name="TWidget">The type of widget to register.</typeparam>
        /// <param name="displayName">The name of this widget.</param>
        /// <param name="icon">The icon/image that should be used to represent this widget, if suppored by the parent.</param>
        /// <returns></returns>
        DashboardWidgetConfig RegisterWidget<TWidget>(string displayName, Image icon = null) where TWidget : IDashboardWidget, new();

        /// <summary>
        /// Registers a Dashboard Widget.
        /// </summary>
        /// <typeparam name="TWidget">The type of widget to register.</typeparam>
        /// <param name="id">The's unique identifyer to this widget.</param>
        /// <param name="displayName">The name of this widget, that is displayed to the user.</param>
        /// <param name="icon">The icon/image that should be used to represent this widget, if suppored by the parent.</param>
        /// <returns></returns>
        DashboardWidgetConfig RegisterWidget<TWidget>(string id, string displayName, Image icon = null) where TWidget : IDashboardWidget, new();

        /// <summary>
        /// Registers a Dashboard Widget.
        /// </summary>
        /// <param name="widget">A method that once invoked, will instantiate this widget.</param>
        /// <param name="id">The's unique identifyer to this widget.</param>
        /// <param name="displayName">The name of this widget, that is displayed to the user.</param>
        /// <param name="icon">The icon/image that should be used to represent this widget, if suppored by the parent.</param>
        /// <returns></returns>
        DashboardWidgetConfig RegisterWidget(Func<IDashboardWidget> widget, string id, string displayName, Image icon = null);

        /// <summary>
        /// Finds all registered Widgets, in configuration form.
        /// </summary>
        /// <returns></returns>
        IList<DashboardWidgetConfig> FindWidgets();

        /// <summary>
        /// Creates new instance of every Dashboard Module that was registered.
        /// </summary>
        /// <returns></returns>
        IList<IDashboardModule> CreateModules();

        /// <summary>
        /// Creates a new instance of the basy Dashboard Module that represents this layout.
        /// </summary>
        /// <param name="moduleId">The Id of the module.</param>
        /// <param name="layoutId">The saved id of this module.</param>
        /// <returns></returns>
        IDashboardModule CreateModule(string moduleId, long layoutId);

        /// <summary>
        /// Retrieves a saved dashboard layout.
        /// </summary>
        /// <param name="layoutId">The Id of the layout to retrieve</param>
        /// <returns></returns>
        DashboardLayoutData GetLayout(long layoutId);

        /// <summary>
        /// Saves a dashboard layout.
        /// </summary>
        /// <param name="module">The dashboard module that represents this layout.</param>
        /// <param name="layout">The data that was loaded as part of this layout.</param>
        /// <returns>The unique id of the saved layout, that can be used to retrieved it later.</returns>
        long SaveLayout(IDashboardModule module, DashboardLayoutData layout);

        /// <summary>
        /// Deletes a saved Dashboard Layout.
        /// </summary>
        /// <param name="layoutId">The id of the layout to be removed.</param>
        void DeleteLayout(long layoutId);

        /// <summary>
        /// Finds all saved Dashboard Layouts for a given module.
        /// </summary>
        /// <param name="moduleId">The module Id that was passed in originally.</param>
        /// <returns></returns>
        IList<DashboardLayoutInfo> FindLayouts(string moduleId);

        /// <summary>
        /// Given a widget's Id (name), creates a new instance of it that is ready to be dropped into a Dashboard Module.
        /// </summary>
        /// <param name="widgetId">The Id of the widget to instantiate.</param>
        /// <param name="instanceId">The Id that should be assigned to this new instance.</param>
        /// <returns>The widget that can be used inside of a Dashboard Module.</returns>
        IDashboardWidget CreateWidget(string widgetId, string instanceId = null);

        /// <summary>
        /// Given a widget's Id (name), creates a new instance of the Data Provider for that widget.
        /// </summary>
        /// <param name="widgetId">The Id of the widget to that has a data provider.</param>
        /// <returns>The data provider for this widget. If no data provider exists for this widget, null is returned.</returns>
        IDashboardDataProvider CreateDataProvider(string widgetId);
    }
}
