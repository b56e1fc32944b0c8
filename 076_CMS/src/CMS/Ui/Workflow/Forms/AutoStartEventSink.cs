/*
 * Mirrors auto-start notification events into a list view. OnUiEvent keeps only events whose
 * object is an IAutoStartInfo, then picks a handler by event type and runs it through the list
 * view's Invoke. Each handler adds the object to the list or removes it.
 */
namespace CMS.Ui.Workflow.Forms
{
  using CMS.Business;
  using CMS.Business.Notification;
  using CMS.Business.Workflow;
  using CMS.Ui.Notification;

  public class AutoStartEventSink : UiEventSink
  {
    #region ThreadSafeMethod

    /// <summary>
    /// Same signature as the three handlers below, so each can be wrapped and passed to Invoke with
    /// a one-element argument array.
    /// </summary>
    private delegate void ThreadSafeMethod(object obj);

    #endregion

    #region Local Variables

    private AutoStartListView innerListView = null;

    #endregion

    #region Constructors
    /// <summary>
    /// The synchronization context goes to the base sink, and the list view is kept for every later
    /// event.
    /// </summary>
    public AutoStartEventSink(AutoStartListView innerListView, System.Threading.SynchronizationContext context): base(context) {
      this.innerListView = innerListView;
    }
    #endregion

    #region EventHandlers

    public override void OnUiEvent(ObjectEventArgs e)
    {
      // this object type is not handled by this listener
      IAutoStartInfo asi = e.EventObject as IAutoStartInfo;
      // The as-cast yields null both for other object types and for a null event object, so both
      // are ignored.
      if (asi == null)
        return;

      // add
      if (e.EventType == NotificationType.CREATE)
      {
        // Event types other than CREATE, DELETE and UPDATE fall through all branches and change
        // nothing.
        innerListView.Invoke(new ThreadSafeMethod(ThreadSafeAddAutoStart), new object[] {asi});
      }

      //delete
      else if (e.EventType == NotificationType.DELETE)
      {
        innerListView.Invoke(new ThreadSafeMethod(ThreadSafeDeleteAutoStart), new object[] {asi});
      }

      //update
      else if (e.EventType == NotificationType.UPDATE)
      {
        innerListView.Invoke(new ThreadSafeMethod(ThreadSafeUpdateAutoStart), new object[] {asi});
      }
    }
    protected void ThreadSafeAddAutoStart(object obj)
    {
      innerListView.Add(obj as IAutoStartInfo);
    }

    protected void ThreadSafeUpdateAutoStart(object obj)
    {
      innerListView.Add(obj as IAutoStartInfo);
    }

    protected void ThreadSafeDeleteAutoStart(object obj)
    {
      // The argument arrives from Invoke as object and is cast back to IAutoStartInfo before
      // removal.
      innerListView.Remove(obj as IAutoStartInfo);
    } 
    #endregion
  }
}
