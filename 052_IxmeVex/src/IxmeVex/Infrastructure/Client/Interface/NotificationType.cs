/*
 * Describes a kind of notification by name, display name and icon, and supplies the factory that
 * builds UI controllers for it. The generic subclass creates that factory from its type argument
 * the first time it is asked. Later calls on the same instance return that same factory.
 */
using System;
using System.Drawing;

namespace IxmeVex.Infrastructure.Client.Interface
{
  public abstract class NotificationType
  {
    public string TypeName { get; set; }
    public string DisplayName { get; set; }
    public Image Icon { get; set; }

    public abstract INotificationUIControllerFactory GetControllerFactory();
  }

  public class NotificationType<TControllerFactory> : NotificationType where TControllerFactory:INotificationUIControllerFactory
  {
    private INotificationUIControllerFactory _controllerFactory = null;
    public override INotificationUIControllerFactory GetControllerFactory()
    {
      if (_controllerFactory == null)
        _controllerFactory = (INotificationUIControllerFactory)typeof(TControllerFactory).GetConstructor(Type.EmptyTypes).Invoke(null);

      return _controllerFactory;
    }
  }
}
