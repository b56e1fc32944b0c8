/*
 * Contract for a ribbon tab page that exposes its check item and has load, activate and deactivate
 * hooks.
 */
using DevExpress.XtraBars;

namespace LANBEREX.SmartClient.Infrastructure.Library.UI
{
    public interface IRibbonTabPageView
    {
        BarCheckItem TabBarItem { get; }

        void OnPageActivate();
        void OnPageDeactivate();
        void OnPageLoad();
    }
}
