/*
 * Shows a preview of a scan, or of a file extracted from a scan, in a docked DevExpress picture
 * editor. Scan previews follow the same pending/previewing handshake as DocumentPreviewControl,
 * matched by ID and name rather than version. OpenPreview records the scan, and a background task
 * waits half a second, checks the scan is still wanted, builds a local TIFF and hands it to
 * _OpenPreview on the UI thread. Both GetPreviewFilename overloads copy non-PDF sources to a new
 * temp ".tif" name and render only the first page of a PDF with Aspose's PdfConverter. A nested
 * EventSink follows SCAN notifications, and Dispose unregisters it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Threading.Tasks;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Aspose.Pdf.Facades;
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
using CMS.Business.Scanning;
using CMS.Ui.Notification;
using CMS.Ui.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Scanning;
using CMS.Ui.Util;

namespace CMS.Document.Ui
{
    public partial class ScanPreviewControl :
        UserControl
    {
        #region EventSink Class

        /// <summary>
        /// Receives SCAN notifications; events whose object is not a ScanInfo are ignored before
        /// previewing is read.
        /// </summary>
        private class EventSink :
            UiEventSink
        {
            ScanPreviewControl control = null;
            
            public EventSink( ScanPreviewControl control, SynchronizationContext context ) :
                base( context )
            {
                this.control = control;
            }

            public override void OnUiEvent( ObjectEventArgs e )
            {
                try
                {
                    if ( control == null ||
                        !control.IsHandleCreated ||
                        control.IsDisposed )
                    {
                        return;
                    }

                    ScanInfo eo = e.EventObject as ScanInfo;
                    if ( eo != null )
                    {
                        ScanInfo pv = control.previewing;
                        // Only events for the ID of the shown scan matter; with nothing shown,
                        // every event is dropped.
                        if( pv == null ||
                            pv.ID != eo.ID )
                        {
                            return;
                        }
                        if ( e.EventType == NotificationType.DELETE )
                        {
                            control.ClearPreview();
                        }
                        else if ( e.EventType == NotificationType.UPDATE )
                        {
                            // Trace for a rename of shown scan 12 from "a" to "b": OpenPreview
                            // passes its checks because the name differs. The task then finds scan
                            // 12 already shown, so it only stores the new object and sets the
                            // caption; the image is not rebuilt.
                            if( string.Compare( pv.Name, eo.Name, true ) != 0 )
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
        /// The delegate type decides which _OpenPreview overload binds:
        /// ThreadSafeInvokeOpenExtractPreview takes the ScanExtract one.
        /// </summary>
        private delegate void ThreadSafeInvokeSetPreviewCaption( string caption );
        private delegate void ThreadSafeInvokeOpenPreview( ScanInfo documentInfo, string previewFilename );
        private delegate void ThreadSafeInvokeOpenExtractPreview( ScanExtract documentInfo, string previewFilename );
        private delegate void ThreadSafeInvokeClearPreview();
        #endregion

        #region Events
        /// <summary>
        /// NonSerialized applies to the event's backing field; the event carries the caption passed
        /// to _SetPreviewCaption.
        /// </summary>
        [field: NonSerialized]
        public event Action<string> CaptionChangedEvent;
        #endregion

        #region Import DLL Related
        /// <summary>
        /// Same Win32 import as DocumentPreviewControl; the mouse handlers below call that class's
        /// copy.
        /// </summary>
        [DllImport( "user32.dll" )]
        public static extern IntPtr GetForegroundWindow();
        #endregion

        #region Members
        public ScanInfo PreviewDocument { get { return previewing; } }
        private PictureEdit picturePreview = null;
        /// <summary>
        /// A scan is treated as the same preview when its ID and name (ignoring case) match; no
        /// version is compared.
        /// </summary>
        private ScanInfo previewing = null;
        private ScanInfo pendingPreview = null;
        
        private EventSink eventSink = null;
        /// <summary>
        /// -1 marks no registration; Dispose checks for it before unregistering.
        /// </summary>
        private int eventCookie = -1;

        private int PreviewWidth { get { return picturePreview.Width; } }
        #endregion

        #region Properties
        /// <summary>
        /// Forwards directly to the inner editor's SizeMode.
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
        #endregion

        #region Construction and Destruction
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Must be constructed on the UI thread, because SynchronizationContext.Current is captured
        /// for the sink. The build matches DocumentPreviewControl's, except that the registration
        /// is for SCAN notifications.
        /// </summary>
        public ScanPreviewControl()
        {
            this.InitializeComponent();

            Padding padding = new Padding( 10 );
            Margin = padding;
            Padding = padding;

            this.picturePreview = new DevExpress.XtraEditors.PictureEdit();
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
            this.picturePreview.Properties.NullText = "No Preview";
            
            this.Controls.Add( this.picturePreview );
            
            eventSink = new EventSink(
                        this,
                        SynchronizationContext.Current );
        
            eventCookie = CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Register(
                    eventSink,
                    NotificationClass.SCAN.ToString(),
                    NotificationType.None );
        }

        /// <summary>
        /// Returns focus to the parent only while the MDI parent is the foreground window and the
        /// editor is visible.
        /// </summary>
        private void OnPreviewMouseLeave( object sender, EventArgs e )
        {
            if( DocumentPreviewControl.GetForegroundWindow() == DesktopMdiParent.Instance.MdiParent.Handle &&
                picturePreview.Visible )
            {
                Parent.Focus();
            }
        }

        /// <summary>
        /// Focuses the editor under the pointer, with the same foreground-window check.
        /// </summary>
        private void OnPreviewMouseEnter( object sender, EventArgs e )
        {
            if ( DocumentPreviewControl.GetForegroundWindow() == DesktopMdiParent.Instance.MdiParent.Handle &&
                picturePreview.Visible )
            {
                picturePreview.Focus();
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Finds the scan's local file, downloading it from the server address when absent; the
        /// session is resolved on every call, even when no download is needed. Each call then
        /// produces a file under a new temp name and returns that path. Any exception, including
        /// one during download or conversion, is logged at debug level and yields an empty string.
        /// </summary>
        private string GetPreviewFilename( ScanInfo scanInfo )
        {
            try
            {
                string existing = ScanUtil.Instance.LocalScanFilename( scanInfo );
                ScanMgmtSession session = SessionResolver.Resolve<ScanMgmtSession>( "ScanMgmtSession" );
                if ( !File.Exists( existing ) )
                {
                    string serverFilename = session.GetScanDocument( scanInfo );
                    FileTransferClient client = new FileTransferClient( false );
                    client.Download( existing, serverFilename, null );
                }
                string extension = FileSystemLayer.GetExtension( existing );
                // Every call creates a new temp name; files that are not PDF are copied to it.
                string temp = FileSystemLayer.GetTempDocumentName( ".tif" );
                // The extension comparison ignores case, so ".PDF" counts as PDF. Any other source
                // is copied byte for byte under the ".tif" name, whatever its format.
                if ( string.Compare( extension, ".pdf", true ) != 0 )
                {
                    File.Copy( existing, temp, true );
                }
                if ( string.Compare( extension, ".pdf", true ) == 0 )
                {
                    PdfConverter pdfConverter = new PdfConverter();
                    pdfConverter.BindPdf( existing );
                    // With zero pages, SaveAsTIFF is skipped, but the temp name is still returned.
                    if ( pdfConverter.PageCount > 0 )
                    {
                        // StartPage and EndPage are both 1 (the converter counts pages from one), so
                        // only the first page is rendered into the preview.
                        pdfConverter.StartPage = 1;
                        pdfConverter.EndPage = 1;
                        pdfConverter.SaveAsTIFF( temp );
                    }
                    // Close releases the bound PDF. If an earlier step throws, Close is not
                    // reached and the catch returns an empty string.
                    pdfConverter.Close();
                    CMSLogger.Logger.Debug( MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'" );
                }

                return temp;
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Debug( ex );

                return string.Empty;
            }
        }

        /// <summary>
        /// Same conversion as the ScanInfo overload, but the source is the path in Extract, used
        /// directly with no download or existence check.
        /// </summary>
        private string GetPreviewFilename( ScanExtract scanInfo )
        {
            try
            {
                string extension = FileSystemLayer.GetExtension( scanInfo.Extract );
                string temp = FileSystemLayer.GetTempDocumentName( ".tif" );
                if ( string.Compare( extension, ".pdf", true ) != 0 )
                {
                    File.Copy( scanInfo.Extract, temp, true );
                }
                if ( string.Compare( extension, ".pdf", true ) == 0 )
                {
                    PdfConverter pdfConverter = new PdfConverter();
                    pdfConverter.BindPdf( scanInfo.Extract );
                    if ( pdfConverter.PageCount > 0 )
                    {
                        pdfConverter.StartPage = 1;
                        pdfConverter.EndPage = 1;
                        pdfConverter.SaveAsTIFF( temp );
                    }
                    pdfConverter.Close();
                    CMSLogger.Logger.Debug( MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'" );
                }

                return temp;
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Debug( ex );

                return string.Empty;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// scanInfo must not be null. A request matching the shown or the pending scan by ID and
        /// name is ignored. Unlike DocumentPreviewControl, the current image is not cleared first,
        /// so it stays until the new one is opened.
        /// </summary>
        public void OpenPreview( ScanInfo scanInfo )
        {
            if( previewing != null &&
                previewing.ID == scanInfo.ID &&
                string.Compare( previewing.Name, scanInfo.Name, true ) == 0 )
            {
                // We are already downloading the latest version of this document
                return;
            }

            if( pendingPreview != null &&
                pendingPreview.ID == scanInfo.ID &&
                string.Compare( pendingPreview.Name, scanInfo.Name, true ) == 0 )
            {
                return;
            }
            pendingPreview = scanInfo;

            try
            {
                // The one-element array is the shape _QueuePendingPreview validates before using
                // the scan.
                System.Threading.Tasks.Task.Factory.StartNew( _QueuePendingPreview, new object[] { scanInfo } );
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// No duplicate check and no change to pendingPreview: every call starts its own task, and
        /// several extracts queued together are each rendered and opened in turn.
        /// </summary>
        public void OpenPreview( ScanExtract scanExtract )
        {
            try
            {
                System.Threading.Tasks.Task.Factory.StartNew( _QueuePendingExtractPreview, new object[] { scanExtract } );
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// Can be called from any thread; Invoke blocks until _ClearPreview has run on the UI
        /// thread.
        /// </summary>
        public void ClearPreview()
        {
            if ( InvokeRequired )
            {
                Invoke( new ThreadSafeInvokeClearPreview( _ClearPreview ) );
            }
            else
            {
                _ClearPreview();
            }
        }
        #endregion

        #region Background Threads Queue - open preview
        /// <summary>
        /// Background body for scan previews, the same as the document path without shortcuts or
        /// versions. A scan is dropped if another scan is pending before or after the 500 ms sleep.
        /// Example: request scan 3, then scan 4 within 500 ms; scan 3's task wakes to find 4
        /// pending and opens nothing.
        /// </summary>
        private void _QueuePendingPreview( object threaddata )
        {
            try
            {
                if( !(threaddata is object[]) ||
                    (threaddata as object[]).Length != 1 ||
                    !( ( threaddata as object[] )[0] is ScanInfo ) )
                {
                    return;
                }

                ScanInfo scanInfo = (threaddata as object[])[0] as ScanInfo;
                if ( this.pendingPreview != null &&
                     this.pendingPreview.ID != scanInfo.ID )
                {
                    /// Another document is in need of a preview now
                    return;
                }

                Thread.Sleep( 500 );

                if ( this.previewing != null &&
                     this.previewing.ID == scanInfo.ID )
                {
                    /// We already got a preview of this document, but the title changed?
                    if ( string.Compare( this.previewing.Name, scanInfo.Name, true ) != 0 )
                    {
                        this.previewing = scanInfo;
                        this.Invoke( new ThreadSafeInvokeSetPreviewCaption( _SetPreviewCaption ), string.Format( "Downloading {0} Preview", scanInfo.Name ) );
                    }
                    return;
                }

                // GetPreviewFilename runs here on the background thread before Invoke, so the
                // download and PDF conversion stay off the UI thread.
                if ( this.pendingPreview != null &&
                     this.pendingPreview.ID == scanInfo.ID )
                {
                    if ( !InvokeRequired )
                    {
                        _SetPreviewCaption( string.Format( "Downloading {0} Preview", scanInfo.Name ) );
                        _OpenPreview( scanInfo, GetPreviewFilename( scanInfo ) );
                    }
                    else
                    {
                        this.Invoke( new ThreadSafeInvokeSetPreviewCaption( _SetPreviewCaption ), string.Format( "Downloading {0} Preview", scanInfo.Name ) );
                        this.Invoke( new ThreadSafeInvokeOpenPreview( _OpenPreview ), new object[] { scanInfo, GetPreviewFilename( scanInfo ) } );
                    }
                    // Clears pendingPreview only if it is still this same reference, so a newer
                    // pending scan is kept.
                    Interlocked.CompareExchange( ref this.pendingPreview, null, scanInfo );
                }
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// Background body for extracts. It has no pending check, so each queued extract is
        /// rendered after its 500 ms pause.
        /// </summary>
        private void _QueuePendingExtractPreview( object threaddata )
        {
            try
            {
                if ( !( threaddata is object[] ) ||
                    ( threaddata as object[] ).Length != 1 ||
                    !( ( threaddata as object[] )[0] is ScanExtract ) )
                {
                    return;
                }

                ScanExtract scanExtract = ( threaddata as object[] )[0] as ScanExtract;
                
                Thread.Sleep( 500 );

                if ( !InvokeRequired )
                {
                    _SetPreviewCaption( String.Format( "Downloading {0} Preview", FileSystemLayer.GetFileName( scanExtract.Extract ) ) );
                    _OpenPreview( scanExtract, GetPreviewFilename( scanExtract ) );
                }
                else
                {
                    this.Invoke( new ThreadSafeInvokeSetPreviewCaption( _SetPreviewCaption ), String.Format( "Downloading {0} Preview", FileSystemLayer.GetFileName( scanExtract.Extract ) ) );
                    this.Invoke( new ThreadSafeInvokeOpenExtractPreview( _OpenPreview ), new object[] { scanExtract, GetPreviewFilename( scanExtract ) } );
                }

                // Sets pendingPreview to null unconditionally. A scan task still sleeping then
                // fails its final pendingPreview check and opens nothing.
                this.pendingPreview = null;
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error( ex );
            }
        }

        /// <summary>
        /// Only raises CaptionChangedEvent. The editor's empty-image text is not changed, so it
        /// keeps "No Preview".
        /// </summary>
        private void _SetPreviewCaption( string caption )
        {
            if( CaptionChangedEvent != null )
            {
                CaptionChangedEvent( caption );
            }
        }

        /// <summary>
        /// Forgets the shown scan so the same scan can be opened again, disposes and detaches the
        /// image, and reports the caption "Preview".
        /// </summary>
        private void _ClearPreview()
        {
            previewing = null;
            if ( picturePreview.Image != null )
            {
                picturePreview.Image.Dispose();
                picturePreview.Image = null;
            }
            _SetPreviewCaption( "Preview" );
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Unregisters the sink by cookie and disposes the shown image, whether disposing is true
        /// or false; errors from the image disposal are ignored.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing &&
                components != null )
            {
                components.Dispose();
            }

            if ( eventSink != null &&
                eventCookie != -1 )
            {
                CMS.Ui.Notification.NotificationMgmtSessionSingleton.Session.Unregister( eventCookie );
                eventSink = null;
            }
            if ( picturePreview != null &&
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
