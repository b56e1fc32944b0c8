/*
 * Committable view that can also load its settings.
 */
namespace LANBEREX.SmartClient.Infrastructure.Interface
{
    public interface ISettingsItemView : ICommitableView
    {
        void LoadSettings();
    }
}
