using System;
using System.Collections.Generic;
using IxmeVex.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface;

namespace IxmeVex.Infrastructure.Client.Interface
{
  /// <summary>
  /// The client's notifications: the types the modules register (their UI controllers), and the user's
  /// notifications found, read, dismissed and sent through the server's notification service.
  /// </summary>
  public interface INotificationClientService
  {
    void RegisterType(NotificationType info);

    Guid Notify(NotificationData data);

    UINotification Get(Guid notificationId);

    void Dismiss(UINotification notification);

    void DismissAll(List<UINotification> notifications);

    IPagedList<UINotification> Find(NotificationCriteria criteria, PageInfo page);

    /// <summary>Runs the client as the scheduler's system user: it acts on the notifications due instead of showing them.</summary>
    void StartAsSchedulerSystem();
  }
}
