/*
 * Dashboard host contract that registers parts, shows or hides them, and saves settings per part.
 */
namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IDashboardView
    {
        void RegisterPart(IDashboardPart part);

        void SetVisibility(IDashboardPart part, bool visible);
        
        void SaveSettings(IDashboardPart part);
    }
}
