/*
 * Contract for a settings page that edits task types. It is both a settings item and committable,
 * and it takes task types as an item-tracking list.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ITaskTypeConfigView : ISettingsItemView, ICommitableView
    {
        void UpdateData(ItemTrackingList<FormattedTaskType> taskTypes);
    }
}
