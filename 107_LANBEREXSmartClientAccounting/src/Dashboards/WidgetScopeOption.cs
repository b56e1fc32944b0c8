/*
 * Scope of a dashboard widget's figures; Firm has no EnumInfo caption, while the other two do.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Dashboards
{
    public enum WidgetScopeOption
    {
        Firm,
        [EnumInfo("My department")]
        Department,
        [EnumInfo("My stats")]
        User
    }
}
