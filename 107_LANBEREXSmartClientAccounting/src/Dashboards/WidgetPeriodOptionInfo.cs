/*
 * Wraps the dashboard widget enums for EnumInfo-based option lists, exposing each option's number
 * as a short.
 */
using LANBEREX.Accounting.Interface.DataTypes.Dashboard;
using LANBEREX.Infrastructure.Interface;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Humanizer;
using Newtonsoft.Json;
using IxmeVex.Infrastructure.Client.Interface.Dashboard;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public class WidgetPeriodOptionInfo : LANBEREX.Infrastructure.Interface.EnumInfo
    {
        /// <summary>
        /// InternalValue has to hold a WidgetPeriodOption. It is cast to the enum first and then
        /// narrowed to short, and the two classes below follow the same pattern.
        /// </summary>
        public short Value => (short)(WidgetPeriodOption)InternalValue;
    }

    public class WidgetScopeOptionInfo : LANBEREX.Infrastructure.Interface.EnumInfo
    {
        public short Value => (short)(WidgetScopeOption)InternalValue;
    }

    public class WidgetMeasureOptionInfo : LANBEREX.Infrastructure.Interface.EnumInfo
    {
        public short Value => (short)(WidgetMeasureOption)InternalValue;
    }
}
