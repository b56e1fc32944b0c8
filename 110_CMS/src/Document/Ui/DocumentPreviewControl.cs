/*
 * Shows one document's preview image in a docked DevExpress picture editor and keeps it in step
 * with document notifications. OpenPreview records the request in pendingPreview and starts a
 * background task. After a half-second pause, that task stops if a different document has since
 * become pending. Otherwise it resolves a shortcut to its target, reuses or downloads the cached
 * preview file, and uses Invoke to run the caption and image updates on the UI thread. The
 * previewing and pendingPreview fields are shared by the UI thread, those tasks and the nested
 * EventSink, which clears or reopens the preview when the shown document is deleted or updated.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraBars;
using DevExpress.Utils;
using CMS.Ui.Desktop;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Ui.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Util;

namespace CMS.Document.Ui
{
    public partial class DocumentPreviewControl :
        UserControl
    {
        #region EventSink Class

        /// <summary>
        /// Receives DOCUMENT notifications through the registration made in the constructor, and is
        /// given the SynchronizationContext captured when the control was built.
        /// </summary>
        private class EventSink :
            UiEventSink
        {
            DocumentPreviewControl control = null;
            
            public EventSink( DocumentPreviewControl control, SynchronizationContext context ) :
                base( context )
            {
                this.control = control;
            }

            public override void OnUiEvent( ObjectEventArgs e )
            {
                try
                {
                    // Notifications can arrive before the window handle exists or after disposal,
                    // and the Invoke inside ClearPreview needs a live handle, so such events are
                    // dropped.
                    if ( control == null ||
                        !control.IsHandleCreated ||
                        control.IsDisposed )
                    {
                        return;
                    }

                    IDocumentInfo eo = e.EventObject as IDocumentInfo;
                    // Reads previewing once into a local, so the ID check and the comparisons
                    // below use one snapshot even if a background task replaces the field
                    // meanwhile.
                    IDocumentInfo pv = control.previewing;
                    if ( eo != null &&
                        pv != null &&
                        pv.ID == eo.ID )
                    {
                        // A delete passes an empty string to ClearPreview; _SetPreviewCaption then
                        // shows NO_PREVIEW in the editor but raises CaptionChangedEvent with the
                        // empty text.
                        if ( e.EventType == NotificationType.DELETE )
                        {
                            control.ClearPreview( string.Empty );
                        }
                        else if ( e.EventType == NotificationType.UPDATE )
                        {
                            // Reloads only when the version moved forward or the name changed
                            // ignoring case. For example, if version 3 is shown, an event for
                            // version 3 with the same name is ignored, while version 4 calls
                            // OpenPreview.
                            if ( pv.Version < eo.Version ||
                                string.Compare( pv.Name, eo.Name, true ) != 0 )
                            {
                                control.OpenPreview( eo );
                            }
                        }
                    }
                }
                catch ( Exception ex )
                {
                    CMSLogger.Logger.Error( ex );
                }
            }
        }

        #endregion

        #region ThreadSafeInvoke Delegates
        /// <summary>
        /// Delegate types for Control.Invoke, so the private UI-updating methods run on the thread
        /// that owns the control.
        /// </summary>
        private delegate void ThreadSafeInvokeSetPreviewCaption( string caption );
        private delegate void ThreadSafeInvokeOpenPreview( IDocumentInfo documentInfo, string previewFilename );
        private delegate void ThreadSafeInvokeClearPreview( string text );
        #endregion

        #region Events
        /// <summary>
        /// The field: target puts NonSerialized on the event's backing field. The event is raised
        /// with the new caption text each time the preview caption changes.
        /// </summary>
        [field: NonSerialized]
        public event Action<string> CaptionChangedEvent;
        #endregion

        #region Preview Control Delegate
        /// <summary>
        /// Text the editor shows when it has no image; _SetPreviewCaption also falls back to it for
        /// a blank caption.
        /// </summary>
        public static string NO_PREVIEW = "No Preview";
        #endregion

        #region Import DLL Related
        /// <summary>
        /// Win32 call that returns the foreground window's handle; the mouse handlers here and in
        /// ScanPreviewControl compare it with the MDI parent's handle.
        /// </summary>
        [DllImport( "user32.dll" )]
        public static extern IntPtr GetForegroundWindow();
        #endregion

        #region Members
        /// <summary>
        /// previewing is the document whose preview is shown, or null after a clear. pendingPreview
        /// is the latest document requested through OpenPreview whose task has not finished; each
        /// background task compares itself with it to decide whether it is still wanted.
        /// </summary>
        public IDocumentInfo PreviewDocument { get { return previewing; } }
        private PictureEdit picturePreview = null;
        private IDocumentInfo previewing = null;
        private IDocumentInfo pendingPreview = null;
        
        private EventSink eventSink = null;
        /// <summary>
        /// -1 means the sink is not registered; Dispose unregisters only when the cookie differs
        /// from -1.
        /// </summary>
        private int eventCookie = -1;

        private int PreviewWidth { get { return picturePreview.Width; } }
        #endregion

        #region Properties
        /// <summary>
        /// SizeMode and ZoomPercent forward directly to the inner editor's properties and keep no
        /// state in this control.
        /// </summary>
        public PictureSizeMode SizeMode
        {
            get
            {
                return picturePreview.Properties.SizeMode;
            }
            set
            {
                picturePreview.Properties.SizeMode = value;
            }
        }

        public double ZoomPercent
        {
            get
            {
                return picturePreview.Properties.ZoomPercent;
            }
            set
            {
                picturePreview.Properties.ZoomPercent = value;
            }
        }
        #endregion

        #region Construction and Destruction
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Must be constructed on the UI thread: SynchronizationContext.Current is captured here
        /// for the event sink, and it is null on a thread without one. The picture editor is built
        /// in code, fills the control, and shows NO_PREVIEW until an image arrives.
        /// </summary>
        public DocumentPreviewControl()
        {
            this.InitializeComponent();

            Padding padding = new Padding( 10 );
            Margin = padding;
            Padding = padding;

            this.picturePreview = new DevExpress.XtraEditors.PictureEdit();
            // Copies this control's skin settings onto the inner editor once; later changes to
            // this control's look are not copied.
            this.picturePreview.Properties.LookAndFeel.SkinName = LookAndFeel.SkinName;
            this.picturePreview.Properties.LookAndFeel.UseDefaultLookAndFeel = LookAndFeel.UseDefaultLookAndFeel;
            this.picturePreview.Properties.LookAndFeel.UseWindowsXPTheme = LookAndFeel.UseWindowsXPTheme;
            this.picturePreview.Properties.ShowZoomSubMenu = DefaultBoolean.False;
            this.picturePreview.Properties.ShowScrollBars = true;
            this.picturePreview.Properties.MouseWheel += new MouseEventHandler( OnPreviewMouseWheel );
            this.picturePreview.Properties.AllowScrollViaMouseDrag = true;
            this.picturePreview.Dock = DockStyle.Fill;
            this.picturePreview.Location = new System.Drawing.Point( 0, 0 );
            this.picturePreview.MouseEnter += new EventHandler( OnPreviewMouseEnter );
            this.picturePreview.MouseLeave += new EventHandler( OnPreviewMouseLeave );
            this.picturePreview.Properties.NullText = DocumentPreviewControl.NO_PREVIEW;
            
            this.Controls.Add( this.picturePreview );
            
            eventSink = new EventSink(
                        this,
                        SynchronizationContext.Current );
        
            // The returned cookie is kept so Dispose can unregister the sink.
            eventCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
                    eventSink,
                    NotificationClass.DOCUMENT.ToString(),
                    NotificationType.None );
        }

        /// <summary>
        /// Hands focus back to the parent, but only while the application's MDI parent is the
        /// foreground window, so moving the pointer while another application is active does not
        /// move focus.
        /// </summary>
        private void OnPreviewMouseLeave( object sender, EventArgs e )
        {
            if( GetForegroundWindow() == DesktopMdiParent.Instance.MdiParent.Handle &&
                picturePreview.Visible )
            {
                Parent.Focus();
            }
        }

        /// <summary>
        /// Gives the editor focus while the pointer is over it, under the same foreground-window
        /// check as the leave handler.
        /// </summary>
        private void OnPreviewMouseEnter( object sender, EventArgs e )
        {
            if( GetForegroundWindow() == DesktopMdiParent.Instance.MdiParent.Handle &&
                picturePreview.Visible )
            {
                picturePreview.Focus();
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// Runs on the background task and returns the local path of the document's preview, or an
        /// empty string on any failure. An old-location file is moved first. If the
        /// current-location file is missing, every known preview location is deleted, the server is
        /// asked for an address, and the file is downloaded. The file's write time is then
        /// refreshed.
        /// </summary>
        private string GetPreviewFilename( IDocumentInfo documentInfo )
        {
            try
            {
                /// Make sure the preview location is the current one (if it exists)
                TryMoveDepreciatedPreviewLocation( documentInfo );

                /// See if the preview exists in a known location already
                string previewFilename = DocPathFormatter.MakeWorkareaPreviewLocation(
                        documentInfo,
                        0,
                        false );

                if ( !System.IO.File.Exists( previewFilename ) )
                {
                    /// Now delete all preview locations and download from the server
                    foreach ( string preview in DocPathFormatter.GetPreviewLocations( documentInfo ) )
                    {
                        try
                        {
                            // Disposes the displayed image before each delete and ignores any
                            // error, so the deletions still go ahead; the image reference itself
                            // is left on the editor.
                            if ( picturePreview.Image != null )
                            {
                                picturePreview.Image.Dispose();
                            }
                        }
                        catch ( Exception )
                        {
                        }

                        FileSystemLayer.TryDeleteIfExists( preview );
                    }

                    string documentAddress = string.Empty;
                    // A false result from the master session means no server address was given,
                    // and the method returns an empty string without downloading.
                    if ( !DocumentMgmtSessionSingleton.MasterSession.GetDocumentPreview(
                        documentInfo,
                        0,
                        out documentAddress ) )
                    {
                        return string.Empty;
                    }

                    FileTransferClient client = new FileTransferClient();
                    client.Download(
                        previewFilename,
                        documentAddress,
                        null );
                    
                    // Success of the download is judged only by whether the file now exists at the
                    // expected path.
                    if ( !FileSystemLayer.FileExists( previewFilename ) )
                    {
                        return string.Empty;
                    }
                }

                // A failure to set the time is logged, but the path is still returned.
                try
                {
                    /// Update the preview time so it stays in the cache the longest
                    FileSystemLayer.SetFileLastWriteTime( previewFilename, DateTime.Now );
                }
                catch ( Exception ex )
                {
                    CMSLogger.Logger.Error( ex );
                }

                return previewFilename;

            }
            catch ( Exception ex )
            {
                // Any other failure is logged at debug level, and callers receive an empty
                // filename.
                CMSLogger.Logger.Debug( ex );
                return string.Empty;
            }
        }

        /// <summary>
        /// Moves a preview from the path built with the third argument true to the path built with
        /// false, so lookups at the current location find it. Locking on the interned path string
        /// serialises all code in the process that locks the same text. The nested lock on the new
        /// path keeps two moves into it from overlapping. The locks are always taken old-path
        /// first.
        /// </summary>
        private void TryMoveDepreciatedPreviewLocation( IDocumentInfo documentInfo )
        {
            /// Get the old preview location
            string depreciatedPreviewFilename = DocPathFormatter.MakeWorkareaPreviewLocation(
                    documentInfo,
                    0,
                    true );
            if ( string.IsNullOrWhiteSpace( depreciatedPreviewFilename ) )
            {
                /// No preview to move
                return;
            }

            lock ( string.Intern( depreciatedPreviewFilename ) )
            {
                try
                {
                    /// See if it still exists
                    if ( FileSystemLayer.FileExists( depreciatedPreviewFilename ) )
                    {
                        /// Move the file to the new location
                        string newPreviewFilename = DocPathFormatter.MakeWorkareaPreviewLocation(
                                documentInfo,
                                0,
                                false );
                        // There is nothing to move when no new path can be built or when both
                        // paths match ignoring case; returning here also releases the outer lock.
                        if ( string.IsNullOrWhiteSpace( newPreviewFilename ) ||
                            string.Compare( newPreviewFilename, depreciatedPreviewFilename, true ) == 0 )
                        {
                            /// It's the same filename
                            return;
                        }

                        lock ( string.Intern( newPreviewFilename ) )
                        {
                            /// The preview at the new location may have been retrieved while we're waiting for the lock
                            if ( !FileSystemLayer.FileExists( newPreviewFilename ) )
                            {
                                CMSLogger.Logger.Debug( string.Format(
                                    "Moving depreciated preview for {0}",
                                    documentInfo.ID ) );

                                FileSystemLayer.MoveFile( depreciatedPreviewFilename, newPreviewFilename );
                            }
                        }
                    }
                }
                catch ( Exception ex )
                {
                    // On failure the error is logged and the old file stays where it was.
                    CMSLogger.Logger.Error( ex );
                }
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Shows a folder placeholder and forgets both the shown and the pending document. It
        /// touches the editor directly, so it must be called on the UI thread. A task started
        /// earlier then fails its final pendingPreview != null check after its sleep and opens
        /// nothing.
        /// </summary>
        public void SetFolderPreviewBack( string title, string backText )
        {
            previewing = null;
            pendingPreview = null;
            this.picturePreview.SuspendLayout();

            this.picturePreview.Properties.NullText = backText;
            // Listeners receive the title, while the editor shows backText as its empty-image
            // text.
            if ( CaptionChangedEvent != null )
            {
                CaptionChangedEvent( title );
            }

            if ( picturePreview.Image != null )
            {
                picturePreview.Image.Dispose();
                picturePreview.Image = null;
            }
            picturePreview.ResumeLayout( true );
        }

        /// <summary>
        /// documentInfo must not be null. A request matching the shown ID, version and name
        /// (ignoring case) changes nothing. Otherwise the image is cleared to "Loading..." before
        /// the pending check, so a repeat of the pending request still shows that text. Example:
        /// with doc 5 pending, a request for doc 7 makes doc 7 pending, and doc 5's task later
        /// stops on the ID mismatch.
        /// </summary>
        public void OpenPreview( IDocumentInfo documentInfo )
        {
            if( previewing != null &&
                previewing.ID == documentInfo.ID &&
                previewing.Version == documentInfo.Version &&
                string.Compare( previewing.Name, documentInfo.Name, true ) == 0 )
            {
                // We are already downloading the latest version of this document
                return;
            }

            ClearPreview( "Loading..." );
            
            if( pendingPreview != null &&
                pendingPreview.ID == documentInfo.ID &&
                pendingPreview.Version == documentInfo.Version &&
                string.Compare( pendingPreview.Name, documentInfo.Name, true ) == 0 )
            {
                return;
            }
            pendingPreview = documentInfo;

            try
            {
                // Wraps the document in a one-element object array to fit the Action<object>
                // overload, which _QueuePendingPreview checks. StartNew returns at once while the
                // task runs in the background.
                System.Threading.Tasks.Task.Factory.StartNew( _QueuePendingPreview, new object[] { documentInfo } );
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// Can be called from any thread; Invoke blocks the caller until _ClearPreview has run on
        /// the UI thread.
        /// </summary>
        public void ClearPreview( string text )
        {
            if ( InvokeRequired )
            {
                Invoke( new ThreadSafeInvokeClearPreview( _ClearPreview ), text );
            }
            else
            {
                _ClearPreview( text );
            }
        }
        #endregion

        #region Background Threads Queue - open preview
        /// <summary>
        /// Background-task body. Shortcuts are resolved before the 500 ms sleep, so quick
        /// successive requests supersede earlier ones. Trace: clicking A then B within 500 ms makes
        /// A's task pass its first check, sleep, and then fail the final pendingPreview check
        /// because B is pending, so A is never downloaded.
        /// </summary>
        private void _QueuePendingPreview( object threaddata )
        {
            try
            {
                if( !(threaddata is object[]) ||
                    (threaddata as object[]).Length != 1 ||
                    !( ( threaddata as object[] )[0] is IDocumentInfo ) )
                {
                    return;
                }

                IDocumentInfo documentInfo = ( threaddata as object[] )[0] as IDocumentInfo;
                IDocumentInfo target = null;
                if ( documentInfo is IDocumentShortcutInfo )
                {
                    target = DocumentMgmtSessionSingleton.MasterSession.GetDocument( ( documentInfo as IDocumentShortcutInfo ).TargetDocumentId, null );
                    if ( target == null )
                    {
                        // Calls directly when already on the UI thread and marshals through Invoke
                        // otherwise; the task is normally off the UI thread, so Invoke is the
                        // usual branch.
                        if( !InvokeRequired )
                        {
                            _SetPreviewCaption( String.Format( "No Preview for {0}", DocumentHelper.DocumentTitleOrName( documentInfo ) ) );
                        }
                        else
                        {
                            Invoke( new ThreadSafeInvokeSetPreviewCaption( _SetPreviewCaption ), String.Format( "No Preview for {0}", DocumentHelper.DocumentTitleOrName( documentInfo ) ) );
                        }
                        return;
                    }
                }

                if ( this.pendingPreview != null &&
                     this.pendingPreview.ID != documentInfo.ID )
                {
                    /// Another document is in need of a preview now
                    return;
                }

                Thread.Sleep( 500 );

                // This ID and version are already shown, so at most the name needs refreshing; the
                // image is not reloaded.
                if ( this.previewing != null &&
                     this.previewing.ID == documentInfo.ID &&
                     this.previewing.Version == documentInfo.Version )
                {
                    /// We already got a preview of this document, but the title changed?
                    if ( string.Compare( this.previewing.Name, documentInfo.Name, true ) != 0 )
                    {
                        this.previewing = documentInfo;
                        this.Invoke( new ThreadSafeInvokeSetPreviewCaption( _SetPreviewCaption ), string.Format( "Downloading {0} Preview", DocumentHelper.DocumentTitleOrName( documentInfo ) ) );
                    }
                    return;
                }

                if ( this.pendingPreview != null &&
                     this.pendingPreview.ID == documentInfo.ID &&
                     this.pendingPreview.Version == documentInfo.Version )
                {
                    // A shortcut's preview comes from its target. Storing the target in
                    // pendingPreview lets the CompareExchange below recognise it.
                    if( target != null )
                    {   //use the target doc for previews
                        pendingPreview = target;   //set this incase we leave the thread for a different doc
                        documentInfo = target;
                    }
                    if ( !InvokeRequired )
                    {
                        _SetPreviewCaption( String.Format( "Downloading {0}", DocumentHelper.DocumentTitleOrName( documentInfo ) ) );
                        _OpenPreview( documentInfo, GetPreviewFilename( documentInfo ) );
                    }
                    else
                    {
                        this.Invoke( new ThreadSafeInvokeSetPreviewCaption( _SetPreviewCaption ), String.Format( "Downloading {0}", DocumentHelper.DocumentTitleOrName( documentInfo ) ) );
                        // GetPreviewFilename is evaluated on the background thread, before Invoke
                        // is called. The download therefore does not block the UI; only
                        // _OpenPreview runs on the UI thread.
                        this.Invoke( new ThreadSafeInvokeOpenPreview( _OpenPreview ), new object[] { documentInfo, GetPreviewFilename( documentInfo ) } );
                    }
                    // Clears pendingPreview only if it still holds this same object reference, so
                    // a newer request that replaced it meanwhile is kept.
                    Interlocked.CompareExchange( ref this.pendingPreview, null, documentInfo );
                }
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// Must run on the UI thread. A blank or whitespace caption shows NO_PREVIEW in the editor,
        /// but listeners still receive the original text.
        /// </summary>
        private void _SetPreviewCaption( string caption )
        {
            this.picturePreview.Properties.NullText = string.IsNullOrWhiteSpace( caption ) ? NO_PREVIEW : caption;

            if( CaptionChangedEvent != null )
            {
                CaptionChangedEvent( caption );
            }
        }

        /// <summary>
        /// Clearing previewing means a later OpenPreview for the same document is not skipped as
        /// already shown. The image is disposed and detached from the editor.
        /// </summary>
        private void _ClearPreview( string text )
        {
            previewing = null;
            if ( picturePreview.Image != null )
            {
                picturePreview.Image.Dispose();
                picturePreview.Image = null;
            }
            _SetPreviewCaption( text );
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unregistering the sink with its cookie stops notifications from reaching this control.
        /// This and the image disposal run whether disposing is true or false.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing &&
                components != null )
            {
                components.Dispose();
            }

            if( eventSink != null &&
                eventCookie != -1 )
            {
                CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Unregister( eventCookie );
                eventSink = null;
            }
            if( picturePreview != null &&
                picturePreview.Image != null )
            {
                try
                {
                    picturePreview.Image.Dispose();
                    picturePreview.Image = null;
                }
                catch ( Exception )
                {
                }
            }
            base.Dispose( disposing );
        }
        #endregion

        #region Component Designer code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PreviewUIControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PreviewUIControl";
            this.Size = new System.Drawing.Size( 844, 322 );
            this.ResumeLayout( false );
        }
        #endregion
    }
}
