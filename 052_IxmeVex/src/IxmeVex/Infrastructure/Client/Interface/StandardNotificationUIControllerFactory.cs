/*
 * A factory that returns a new StandardNotificationUIController on every call, whatever
 * notification is passed in. Initialise and Dispose do nothing.
 */
using System;
using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Client.Interface
{
  public class StandardNotificationUIControllerFactory : INotificationUIControllerFactory, IDisposable
  {
    public NotificationUIController GetInstance(UINotification notification)
    {
      return new StandardNotificationUIController();
    }

    public void Initialise(IList<UINotification> notification)
    {
    }

    public IList<UINotification> Filter(IList<UINotification> notification)
    {
      return null;
    }

    public void Dispose()
    {
    }
  }
}
