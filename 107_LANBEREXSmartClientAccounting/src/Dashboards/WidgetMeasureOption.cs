/*
 * Measures a dashboard widget can show; only All has an EnumInfo caption.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public enum WidgetMeasureOption
    {
        [EnumInfo("All Stats")]
        All,
        Chargeable,
        Billed,
        Collected
    }
}
