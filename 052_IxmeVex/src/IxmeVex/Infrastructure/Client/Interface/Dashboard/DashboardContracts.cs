using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;

namespace IxmeVex.Infrastructure.Client.Interface.Dashboard
{
    /// <summary>Gives a widget its data (or sample data, while the dashboard is customised) for the widget's configuration.</summary>
    public interface IDashboardDataProvider
    {
        Task<object> GetData(string config);

        Task<object> GetSampleData(string config);
    }

    /// <summary>A dashboard: a layout of widgets that can be customised, saved and restored.</summary>
    public interface IDashboardModule
    {
        string ModuleId { get; set; }

        long LayoutId { get; set; }

        string Title { get; set; }

        string Subtitle { get; set; }

        Image Image { get; }

        bool SupportCustomise { get; }

        bool CustomiseMode { get; set; }

        void RestoreConfig(string config);

        string SaveConfig();

        void SeedLayout();

        void AddWidget(IDashboardWidget widget);

        void HideSelectedWidgets();

        Task LoadData();

        Task ShowSampleData();
    }

    /// <summary>A registered dashboard and how to make it.</summary>
    public class DashboardModuleConfig
    {
        public DashboardModuleConfig(Func<IDashboardModule> factory, string moduleId)
        {
            Factory = factory;
            Name = moduleId;
        }

        public Func<IDashboardModule> Factory { get; private set; }

        public string Name { get; private set; }
    }

    /// <summary>A registered widget: how to make it and its data provider, its name and icon.</summary>
    public class DashboardWidgetConfig
    {
        public DashboardWidgetConfig(Func<IDashboardWidget> factory, string id, string displayName, Image icon)
        {
            Factory = factory;
            Id = id;
            DisplayName = displayName;
            Icon = icon;
        }

        public Func<IDashboardWidget> Factory { get; private set; }

        public string Id { get; private set; }

        public string DisplayName { get; private set; }

        public Image Icon { get; private set; }

        public Func<IDashboardDataProvider> DataProvider { get; private set; }

        public DashboardWidgetConfig UsingDataProvider(Func<IDashboardDataProvider> dataProvider)
        {
            DataProvider = dataProvider;
            return this;
        }
    }

    /// <summary>A dashboard's saved layout (as JSON): its widgets and the layout control's own layout.</summary>
    public class DashboardModuleLayout
    {
        public string ModuleId { get; set; }

        public List<DashboardWidgetLayout> Widgets { get; set; }

        public byte[] Layout { get; set; }
    }

    /// <summary>One widget of a saved layout.</summary>
    public class DashboardWidgetLayout
    {
        public string InstanceId { get; set; }

        public string WidgetId { get; set; }

        public string Caption { get; set; }

        public string Config { get; set; }
    }
}
