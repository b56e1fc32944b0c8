/*
 * Lets a notification list view receive updated notifications with their total count.
 */
using IxmeVex.Infrastructure.Client.Interface;
using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Client.Views
{
    public interface INotificationListView
    {
        void OnUpdateData(IList<UINotification> notifications, int totalCount);
    }
}
