/*
 * Smart part view that applies and saves its own settings.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface.Views
{
    public interface ISmartPartView
    {
        void ApplySettings();
        void SaveSettings();
    }
}
