/*
 * A single entry in a notification's action menu: its label, image, visible and enabled flags, and
 * a callback that receives the notification.
 */
using System;
using System.Drawing;

namespace IxmeVex.Infrastructure.Client.Interface
{
  public class ActionMenuItem
  {
    public string ActionName { get; set; }
    public Image Glyph { get; set; }
    public bool Visible { get; set; }
    public bool Enabled { get; set; }
    public Action<UINotification> Action { get; set; }
  }
}
