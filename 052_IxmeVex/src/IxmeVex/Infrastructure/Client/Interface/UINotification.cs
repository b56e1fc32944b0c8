/*
 * Wraps a NotificationData for display. Identity fields such as ID, type, source, time and state
 * are read live from the wrapped object. Title, message, images, flags and actions are stored here
 * and set by whatever prepares the notification. Swapping the wrapped data raises a change
 * notification covering every property. Disposal only marks the object as disposed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using LANBEREX.SmartClient.Infrastructure.Interface;
using IxmeVex.Infrastructure.Interface;

namespace IxmeVex.Infrastructure.Client.Interface
{
  public class UINotification : Decorator<NotificationData>, IDisposable
  {
    private bool _disposed;

    public UINotification(NotificationData inner)
      : base(inner)
    {
    }

    ~UINotification()
    {
      Dispose(false);
    }

    private void Dispose(bool disposing)
    {
      // Repeat calls return here with no further work.
      if (_disposed)
        return;

      _disposed = true;
    }

    public void Dispose()
    {
      Dispose(true);
      // Stops the finalizer from running once the object has been disposed explicitly.
      GC.SuppressFinalize(this);
    }

    protected override void OnDecorate(NotificationData inner)
    {
      // A null property name tells bound controls that all properties changed, because each
      // read-through property depends on Inner.
      NotifyPropertyChanged(null);
    }

    public Guid NotificationID { get { return Inner.NotificationID; } }
    public string NotificationType { get { return Inner.NotificationType; } }
    public string Source { get { return Inner.Source; } }
    public DateTime Time { get { return Inner.Time; } }
    public string NotificationName { get { return Inner.NotificationName; } }
    public long? SubjectID { get { return Inner.SubjectID; } }
    public byte[] State { get { return Inner.State; } }

    public string Title { get; set; }
    public string Message { get; set; }
    public Image Glyph { get; set; }
    public Image LargeGlyph { get; set; }
    public bool CanDismiss { get; set; }
    public bool CanOpen { get; set; }
    public ActionMenuItem OpenAction { get; set; }
    public IList<ActionMenuItem> Actions { get; set; }
  }
}
