/*
 * A minimal controller: its open action is a hidden, enabled entry named Open whose callback does
 * nothing, and it offers no other actions.
 */
using System;
using System.Collections.Generic;

namespace IxmeVex.Infrastructure.Client.Interface
{
  public class StandardNotificationUIController : NotificationUIController
  {
    public override ActionMenuItem GetOpenAction(UINotification notification)
    {
      return new ActionMenuItem()
      {
        Action = n => { },
        ActionName = "Open",
        Enabled = true,
        Visible = false
      };
    }

    public override IList<ActionMenuItem> GetActions(UINotification notification)
    {
      // A new empty list is returned on each call, so a caller that adds to it affects no other
      // notification.
      return new List<ActionMenuItem>();
    }
  }
}
