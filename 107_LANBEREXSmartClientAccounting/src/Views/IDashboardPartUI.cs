/*
 * Hooks a part's UI exposes for initialisation and data reload.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IDashboardPartUI
    {
        void OnInit();
        void OnReloadData();
    }
}
