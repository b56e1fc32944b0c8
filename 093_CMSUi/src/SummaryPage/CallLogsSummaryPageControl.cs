/*
 * Shows the logged-on user's untaken call logs that are addressed to them, as a scrolling column
 * of link check boxes on a summary page. LoadComponent resets the list, reads the maximum-count
 * preference and feeds each untaken call log through AddCallLog. UpdateComponent later re-reads
 * that preference and either tops the list up or rebuilds it. The public add, update and remove
 * methods move their work onto the UI thread before touching any control. The shared state is
 * _callLogs, the shown controls each tagged with its CallLogInfo, and _nextY, the vertical
 * position where the next control is placed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using CMS.Business.CallLog;
using CMS.Business.Util;
using CMS.Diary.Ui;
using CMS.Ui.Diary.Beta;
using CMS.Ui.Preference;
using CMS.Ui.Util;

namespace CMS.Ui.SummaryPage
{
  public class CallLogsSummaryPageControl : UserControl, ISummaryPageComponent, IPreference
  {
    #region Class Members

    private SummaryPageComponentPriority _priority = SummaryPageComponentPriority.MEDIUM;
    private bool _isInitialised = false;
    private Dictionary<String, Object> _preferences = null;

    /// <summary>
    /// Running vertical offset. Each added control's height is added to it, and ClearAllCallLogs
    /// and RedrawCallLogs reset it to 0.
    /// </summary>
    private int _nextY = 0;

    /// <summary>
    /// Shown controls. Every Tag is expected to be a CallLogInfo, because ContainsCallLog and
    /// ThreadSafeRemoveCallLog read its ID without a type check.
    /// </summary>
    private List<LinkCheckBox> _callLogs = new List<LinkCheckBox>();

    /// <summary>
    /// Starts at 0, so ThreadSafeAddCallLog rejects every item (Count 0 equals max 0) until
    /// LoadComponent has read the preference.
    /// </summary>
    private int _maxCallLogsToDisplay = 0;

    #endregion

    #region Constructor

    public CallLogsSummaryPageControl()
    {
      // Lets the panel scroll once the stacked controls grow taller than it.
      this.AutoScroll = true;
    }

    #endregion

    #region Preference

    internal static int MaximumCallLogs
    {
      get { return 30; }
    }

    /// <summary>
    /// Fallback cap that LoadComponent uses when no preference is stored.
    /// </summary>
    internal static int DefaultCallLogs
    {
      get { return 15; }
    }

    #endregion

    #region Events

    [field: NonSerialized]
    public event ComponentLoading ComponentLoading;

    [field: NonSerialized]
    public event ComponentLoaded Loaded;

    /// <summary>
    /// Shows the single diary window maximised inside the desktop MDI parent and switches it to its
    /// call log view, with a wait cursor while it opens.
    /// </summary>
    public void OnNameHeaderClick( Object sender, EventArgs e )
    {
      Cursor.Current = Cursors.WaitCursor;

      DiaryForm diaryform = DiaryForm.Instance;
      diaryform.MdiParent = CMS.Ui.Desktop.DesktopMdiParent.Instance.MdiParent;
      diaryform.WindowState = FormWindowState.Maximized;

      diaryform.DefaultInfo = null;

      diaryform.Show();
      diaryform.BringToFront();

      diaryform.SetActiveForm( DiaryForm.DiaryButtonTypes.CALL_LOG );

      Cursor.Current = Cursors.Default;

    }

    #endregion

    #region ISummaryPageComponent Members

    /// <summary>
    /// The name of the component this is what will appear in the order summary page options dialog.
    /// </summary>
    public String ComponentName
    {
      get
      {
        return "Call Logs";
      }
    }

    /// <summary>
    /// Sets up all the event handlers and subscribes to distribution if required.
    /// </summary>
    public void LoadComponent( Object threadState )
    {
      try
      {
        // ComponentLoading is raised before any work. Loaded and IsInitialized are set on both the
        // success path and the catch path, so the page always hears that loading finished.
        ComponentLoading( this );

        // Registers this instance with the shared controller, whose handlers also receive the item
        // and check-box clicks wired in CreateCallLogControl.
        CallLogSummaryPageController.Instance.CallLogControl = this;

        // Clearing first and starting a new list stops a repeated load from stacking duplicates
        // below the old items.
        ClearAllCallLogs();
        _nextY = 0;
        _callLogs = new List<LinkCheckBox>();

        Dictionary<String, Object> preferences = PreferenceController.Instance.ReadPreferences( OESummaryPageCallLogOptions.P_MAX_CALLLOGS );
        // For example, with no stored value the cap becomes 15.
        _maxCallLogsToDisplay = PreferenceController.GetIntegerValue( preferences, OESummaryPageCallLogOptions.P_MAX_CALLLOGS, DefaultCallLogs );

        // Only untaken logs are fetched. ThreadSafeAddCallLog still drops those not addressed to
        // the user, duplicates, and any beyond the cap.
        ArrayList uicallLogs = IteratorUtil.GetAllAndRelease( BusinessAdapter.Instance.CallLog.GetAllCallLogs( Authentication.Instance.LoggedOnUser, CallLogStatus.NotTaken ) );

        foreach ( CallLogInfo callLogInfo in uicallLogs )
        {
          AddCallLog( callLogInfo );
        }

        Loaded( this );

        IsInitialized = true;
      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );

        Loaded( this );

        IsInitialized = true;
      }
    }

    /// <summary>
    /// Cleans up all the event handlers and unsubscribes to distribution.
    /// </summary>
    public Boolean CloseComponent()
    {
      return true;
    }

    public void UpdateComponent( Object threadData )
    {
      try
      {
        // see if the order summary page is visible or not
        Dictionary<String, Object> displayPreference = PreferenceController.Instance.ReadPreferences( OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY );
        // The key combines the display key with this type's full name and defaults to true, so the
        // component keeps ticking unless it is explicitly hidden.
        Boolean pageVisible = PreferenceController.GetBooleanValue( displayPreference, OESummaryPageOptionsDialog.DISPLAY_PREFERENCE_KEY + this.GetType().FullName, true );
        if ( !pageVisible )
        {
          // if we are no longer visible then do not tic anymore
          return;
        }

        // see if the preferences have been changed
        Dictionary<String, Object> preferences = PreferenceController.Instance.ReadPreferences( OESummaryPageCallLogOptions.P_MAX_CALLLOGS );
        // Falls back to the current cap rather than the default, so a missing preference leaves
        // the list unchanged.
        _maxCallLogsToDisplay = PreferenceController.GetIntegerValue( preferences, OESummaryPageCallLogOptions.P_MAX_CALLLOGS, _maxCallLogsToDisplay );

        // With 15 shown and the cap raised to 20, up to 5 more are added. With the cap lowered to
        // 10, all 15 are removed and refilled up to 10. An equal count does nothing.
        if ( _callLogs.Count < _maxCallLogsToDisplay )
        {
          DisplayMoreCallLogs();
        }
        else if ( _callLogs.Count > _maxCallLogsToDisplay )
        {
          ClearAllCallLogs();

          DisplayMoreCallLogs();
        }
      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      }
    }

    public Boolean IsInitialized
    {
      get
      {
        return _isInitialised;
      }

      set
      {
        _isInitialised = value;
      }
    }

    /// <summary>
    /// How important a component is to be display in the summary page, this should be more granular and is not used
    /// in this version.
    /// </summary>
    public SummaryPageComponentPriority Priority
    {
      get
      {
        return _priority;
      }
      set
      {
        _priority = value;
      }
    }

    /// <summary>
    /// The control that will display the UI.
    /// </summary>
    public Control ComponentContainer
    {
      get
      {
        return this;
      }
    }

    #endregion

    #region Public

    public void AddCallLog( CallLogInfo callLogInfo )
    {
      try
      {
        // Invoke blocks the caller until the UI thread has run the add. Errors from either path
        // are only logged.
        if ( this.InvokeRequired )
        {
          this.Invoke( new ThreadSafeCallLogMethod( ThreadSafeAddCallLog ), new object[] { callLogInfo } );
        }
        else
        {
          ThreadSafeAddCallLog( callLogInfo );
        }
      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      }
    }

    public void UpdateCallLog( CallLogInfo callLogInfo )
    {
      try
      {
        if ( this.InvokeRequired )
        {
          this.Invoke( new ThreadSafeCallLogMethod( ThreadSafeUpdateCallLog ), new object[] { callLogInfo } );
        }
        else
        {
          ThreadSafeUpdateCallLog( callLogInfo );
        }
      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      }
    }

    public void RemoveCallLog( int callLogID )
    {
      try
      {
        if ( this.InvokeRequired )
        {
          this.Invoke( new ThreadSafeRemoveCallLogMethod( ThreadSafeRemoveCallLog ), new object[] { callLogID } );
        }
        else
        {
          ThreadSafeRemoveCallLog( callLogID );
        }
      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      }
    }

    #endregion

    #region Private

    private delegate void ThreadSafeCallLogMethod( CallLogInfo callLogInfo );

    /// <summary>
    /// New items are appended at the bottom in arrival order. Sorting by time happens only in
    /// RedrawCallLogs after a removal.
    /// </summary>
    private void ThreadSafeAddCallLog( CallLogInfo callLogInfo )
    {
      try
      {
        //only add up to the max number of call logs 
        if ( callLogInfo == null || _callLogs.Count == _maxCallLogsToDisplay || callLogInfo.Status != CallLogStatus.NotTaken )
        {
          // if we're already at the maximum number then we done need to add anymore
          return;
        }

        // Requires To to be set and compares it by ID with the logged-on user.
        if ( callLogInfo.To.ID != Authentication.Instance.LoggedOnUser.ID )
        {
          //the call log is not to us, we only deal with tos
          return;
        }

        if ( ContainsCallLog( callLogInfo.ID ) )
        {
          // if it already contains it we don't want to add it again
          return;
        }

        LinkCheckBox ctrl = CreateCallLogControl( callLogInfo );

        // CreateCallLogControl has already placed the control at the old _nextY, so advancing
        // afterwards puts the next one directly below. With heights of 20, the controls sit at 0,
        // 20, 40.
        _nextY += ctrl.Height;

        WinFormsUitl.AddControlToParent( this, ctrl );

        _callLogs.Add( ctrl );

      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      } //try-catch
    }

    private void ThreadSafeUpdateCallLog( CallLogInfo callLogInfo )
    {
      try
      {
        if ( callLogInfo == null )
        {
          return;
        }

        // Three cases. A shown log that is no longer untaken is removed. An unshown untaken log
        // goes through the add filters. Otherwise the matching shown control is refreshed, and the
        // loop finds nothing when the log is neither shown nor untaken.
        if ( ContainsCallLog( callLogInfo.ID ) && callLogInfo.Status != CallLogStatus.NotTaken )
        {
          //we need to take it off
          RemoveCallLog( callLogInfo.ID );

          return;
        }
        else if ( !ContainsCallLog( callLogInfo.ID ) && callLogInfo.Status == CallLogStatus.NotTaken )
        {
          //we need to add it to the list
          ThreadSafeAddCallLog( callLogInfo );

          return;
        }

        for ( int i = _callLogs.Count; i > 0; i-- )
        {
          if ( _callLogs[ i - 1 ].Tag is CallLogInfo && ( _callLogs[ i - 1 ].Tag as CallLogInfo ).ID == callLogInfo.ID )
          {
            // Replacing the Tag means later lookups, sorting and clicks see the new data.
            _callLogs[ i - 1 ].Tag = callLogInfo;
            _callLogs[ i - 1 ].Text = callLogInfo.Name;
          }
        }

      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      }
    }

    private delegate void ThreadSafeRemoveCallLogMethod( int id );

    private void ThreadSafeRemoveCallLog( int callLogID )
    {
      try
      {
        // Walks backwards so removing index i-1 does not shift entries not yet visited. After the
        // loop, RedrawCallLogs closes the gap left by the removed control.
        for ( int i = _callLogs.Count; i > 0; i-- )
        {
          Boolean foundOrder = false;
          LinkCheckBox ctrl = _callLogs[ i - 1 ];
          CallLogInfo tag = ctrl.Tag as CallLogInfo;

          if ( tag.ID == callLogID )
          {
            foundOrder = true;
          }

          if ( foundOrder )
          {
            WinFormsUitl.RemoveControlFromParent( this, _callLogs[ i - 1 ] );
            _callLogs.Remove( _callLogs[ i - 1 ] );
          }
        }

        //now redraw all the controls
        RedrawCallLogs();

      }
      catch ( Exception e )
      {
        CMSLogger.Logger.Error( e );
      } //try-catch
    }

    private void ClearAllCallLogs()
    {
      // Backward walk for the same reason as in ThreadSafeRemoveCallLog. Resetting _nextY makes
      // the next add start at the top.
      for ( int i = _callLogs.Count; i > 0; i-- )
      {
        LinkCheckBox ctrl = _callLogs[ i - 1 ];
        _callLogs.Remove( ctrl );
        WinFormsUitl.RemoveControlFromParent( this, ctrl );
      }

      _nextY = 0;
    }

    private void DisplayMoreCallLogs()
    {
      // Fetches the user's logs of any status. AddCallLog drops those not untaken, duplicates, and
      // any past the cap.
      ArrayList uicallLogs = IteratorUtil.GetAllAndRelease( BusinessAdapter.Instance.CallLog.GetAllCallLogs( Authentication.Instance.LoggedOnUser ) );

      foreach ( CallLogInfo callLogInfo in uicallLogs )
      {
        if ( !ContainsCallLog( callLogInfo.ID ) )
        {
          AddCallLog( callLogInfo );
        }
      }
    }

    private LinkCheckBox CreateCallLogControl( CallLogInfo callLogInfo )
    {
      LinkCheckBox ctrl = new LinkCheckBox();
      ctrl.LinkLabel.LinkBehavior = LinkBehavior.HoverUnderline;
      ctrl.LinkLabel.LinkColor = Color.Black;
      ctrl.Text = callLogInfo.Name;
      ctrl.AutoSize = true;

      if ( _callLogs.Count == 0 )
      {
        ctrl.Location = new Point( this.Bounds.X, _nextY );
      }
      else
      {
        ctrl.Location = new Point( this.Bounds.X, _nextY );
      }

      // Clicks on the link and on the check box go straight to the controller's handlers.
      ctrl.LinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler( CallLogSummaryPageController.Instance.CallLogItemClicked );
      ctrl.CheckBox.Click += new EventHandler( CallLogSummaryPageController.Instance.CallLogCheckBoxClicked );
      ctrl.Tag = callLogInfo;

      return ctrl;
    }

    private void RedrawCallLogs()
    {
      //sort ourselves first
      _callLogs.Sort( new CallLogControlComparer() );
      // Sorting puts the earliest When at the top, then the controls are restacked from 0 by
      // height.
      _nextY = 0;

      //redisplay all the ctrl's again in the correct order
      foreach ( LinkCheckBox callLogControl in _callLogs )
      {
        callLogControl.Location = new Point( this.Bounds.X, _nextY );
        _nextY += callLogControl.Height;
      }
    }

    private Boolean ContainsCallLog( int callLogID )
    {
      foreach ( LinkCheckBox ctrl in _callLogs )
      {
        // The first control whose tagged ID matches ends the search.
        if ( ( ctrl.Tag as CallLogInfo ).ID == callLogID )
        {
          return true;
        }
      }

      return false;
    }

    private class CallLogControlComparer : System.Collections.Generic.IComparer<LinkCheckBox>
    {

      #region IComparer<LinkCheckBox> Members

      /// <summary>
      /// Returns -1 when either control or either Tag is not a CallLogInfo. Otherwise it orders by
      /// When ascending.
      /// </summary>
      public int Compare( LinkCheckBox x, LinkCheckBox y )
      {
        if ( x == null || y == null )
        {
          return -1;
        }

        CallLogInfo callLog1 = x.Tag as CallLogInfo;
        CallLogInfo callLog2 = y.Tag as CallLogInfo;

        if ( callLog1 == null || callLog2 == null )
        {
          return -1;
        }

        return callLog1.When.CompareTo( callLog2.When );
      }

      #endregion
    }

    #endregion

    /// <summary>
    /// The IPreference load and save are no-ops that report success. Preferences only stores
    /// whatever dictionary it is given.
    /// </summary>
    public bool SavePreferences( String instance )
    {
      // nothing to do
      return true;
    }

    public bool LoadPreferences( String instance )
    {
      // nothing to do
      return true;
    }

    public Dictionary<string, Object> Preferences
    {
      get
      {
        return _preferences;
      }

      set
      {
        _preferences = value;
      }
    }

  }
}
