using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Client.Interface
{
  /// <summary>
  /// Makes the UI controllers of one type of notification: it is given the notifications of its type first,
  /// may leave some out (Filter; null keeps them all), then gives each one's controller.
  /// </summary>
  public interface INotificationUIControllerFactory
  {
    void Initialise(IList<UINotification> notifications);

    IList<UINotification> Filter(IList<UINotification> notifications);

    NotificationUIController GetInstance(UINotification notification);
  }
}
