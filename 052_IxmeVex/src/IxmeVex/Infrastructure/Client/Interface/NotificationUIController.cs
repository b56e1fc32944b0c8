/*
 * Base class for per-notification UI behaviour: which actions and which open action a notification
 * offers, and whether it can be opened or dismissed. By default it allows dismissing, forbids
 * opening and does nothing on dismiss.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace IxmeVex.Infrastructure.Client.Interface
{
  public abstract class NotificationUIController
  {
    public abstract IList<ActionMenuItem> GetActions(UINotification notification);

    public abstract ActionMenuItem GetOpenAction(UINotification notification);

    public virtual bool CanOpen { get { return false; } }

    public virtual bool CanDismiss { get { return true; } }

    public virtual bool ShouldDismiss { get { return false; } }

    /// <summary>
    /// Overrides can set e.Cancel; the base leaves the arguments as given.
    /// </summary>
    public virtual void OnDismiss(CancelEventArgs e)
    {
    }
  }
}
