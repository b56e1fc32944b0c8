/*
 * Checks in the selected documents from the explorer. The command is enabled only in the Owner
 * context and only when the selection supports UPDATE. On click it first asks whether to cascade,
 * and a null answer aborts. When the "cms.checkin.dialog" setting is on, a version dialog supplies
 * the version, comment, status and file name. Internal mails to forward can also be gathered.
 * Either the cascading or the plain check-in then runs on a separate STA thread while a modal
 * progress window reports its progress. The thread receives its inputs as an object array whose
 * order must match what the receiving method unpacks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.InternalEmail;
using CMS.Business.Security.Shared;
using CMS.Config;
using CMS.Ui.Archive.Version;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.InternalEmail;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CheckinDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
		/// <summary>
		/// Internal mails tied to this check-in, set by the caller; they are read only when
		/// auto-reply is enabled in configuration, and a null list is tolerated.
		/// </summary>
		private List<InternalEmailInfo> _internalMails = new List<InternalEmailInfo>();
		public List<InternalEmailInfo> InternalMails { get { return this._internalMails; } set { this._internalMails = value; } }

		#region constructors

		public CheckinDocumentMenuCommand( List<InfoDocument> documents )
            : base( documents )
        {
            this.Text = "Check In (Ctrl+I)";
            this.ImageIndex = CMSImageList.Instance.Save;
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(
                DDMdlCache.Instance.GetModel( "oe.doc" ).ModelName,
                new[] { "UPDATE" },
                Ui.Util.Authentication.Instance.LoggedOnUser.ID );
        }
        #endregion constructors

        #region public properties
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                switch ( value )
                {
                    // Only the Owner context can enable check-in; every other state disables the
                    // command.
                    case ExplorerContextState.Owner:
                        var list = new List<string>( 0 );
                        this.Enabled = this.IsSupported( SecurityContextManager.SecurityAction.UPDATE, list );
                        break;
                    default:
                        this.Enabled = false;
                        break;
                }
            }
        }
        #endregion public properties

        #region protected methods
        protected override void OnClick( EventArgs e )
        {
            base.OnClick( e );

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                var checkinCascade = CascadingActionsRequestHelper.PerformCascadingCheckin
                ( 
                    this.DocumentInfos, 
                    DocumentMenuCommandsContext.EXPLORER 
                );

                // A null result means the cascade prompt was cancelled; true selects the cascading
                // check-in and false selects the plain one.
                if ( !( checkinCascade.HasValue ) )
                {
                    return;
                }

                DesktopMdiParent.Instance.ClearOptions();
                ProgressWindow progressWindow = new ProgressWindow();

                // A case descriptor is attached only when the selection resolves to a single info
                // id; the as-cast yields null when the first document's descriptor is not a case.
                if ( this.UniqueInfoId != InfoBase.INVALID_ID )
                {
                    progressWindow.TimesheetCase = this.documents[ 0 ].InfoDescriptor as ICaseInfoDescriptor;
                }

                bool enableVersionDialog = CMS.Config.CMSConfigurationSettings.GetConfigBoolean( "cms.checkin.dialog", false );
                string version = string.Empty;
                string comment = string.Empty;
                string filename = string.Empty;

                // The dialog is built from the first document only, but the chosen status is
                // applied to every selected document, and its version, comment and name are used
                // for the whole batch.
                if ( enableVersionDialog )
                {
                    var versionForm = new DocumentVersionForm( this.documents[ 0 ].Document );
                    versionForm.DocumentStatus = this.documents[ 0 ].Document.Status;
                    versionForm.Version = this.documents[ 0 ].Document.VersionTag;
                    versionForm.StartPosition = FormStartPosition.CenterScreen;

                    DialogResult result = versionForm.ShowDialog();

                    // Cancel returns before any status is changed or any thread is started, so
                    // nothing is checked in.
                    if ( result == DialogResult.Cancel )
                    {
                        return;
                    }

                    version = versionForm.Version;
                    comment = versionForm.Comment;
                    filename = versionForm.DocumentName;
                    foreach ( var doc in this.DocumentInfos )
                    {
                        doc.Status = versionForm.DocumentStatus;
                    }
                }

				// Starts as an empty list so the plain check-in receives a non-null list even when
				// forwarding is off.
				List<InternalEmailInfo> internalMailsInfo = new List<InternalEmailInfo>();
				bool autoReplyInternalMails = CMSConfigurationSettings.GetConfigBoolean( UiConstants.AUTO_REPLY_INTERNAL_MAIL_CHECKIN_KEY, false );
				if ( autoReplyInternalMails && this._internalMails != null && this._internalMails.Count > 0 )
				{
					internalMailsInfo = InternalEmailHelper.GetInternalMailsToForward( this._internalMails );
				}

				progressWindow.Text = "Checking In";
				if ( checkinCascade.Value )
				{
					// The cascading path is passed four values; the mail list and file name are
					// not included, so they do not reach the cascading check-in.
					Object[] args = new Object[] { progressWindow, this.DocumentInfos, version, comment };
					System.Threading.Thread thread = new System.Threading.Thread( new System.Threading.ParameterizedThreadStart( this.CascadingCheckinDocuments ) );

					// The apartment state must be set before Start, otherwise SetApartmentState
					// throws.
					thread.SetApartmentState( System.Threading.ApartmentState.STA );
					thread.Start( args );
				}
				else
				{
					Object[] args = new Object[] { progressWindow, this.DocumentInfos, version, comment, internalMailsInfo, filename };
					System.Threading.Thread thread = new System.Threading.Thread( ExplorerDocumentAction.Instance.CheckinDocuments );
					thread.SetApartmentState( System.Threading.ApartmentState.STA );
					thread.Start( args );
				}

                // ShowDialog blocks the UI thread until the progress window closes while the
                // worker reports through it as an IProgressCallback.
                progressWindow.ShowDialog();
            }
            catch ( Exception ex )
            {
                // Only exceptions raised on the UI thread land here; an exception thrown inside
                // the worker thread is not caught by this block.
                CMSLogger.Logger.Error(ex);
                MessageBox.Show( "Failed to Save the document(s).", DomainManager.Instance.Domain + " - Save Document", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion protected methods

        private void CascadingCheckinDocuments( object threadState )
        {
            Cursor.Current = Cursors.WaitCursor;
            Object[] args = threadState as Object[];
            IProgressCallback pc = args[ 0 ] as IProgressCallback;
            List<Business.Doc.IDocumentInfo> docs = args[ 1 ] as List<Business.Doc.IDocumentInfo>;
            string versionTag = args[ 2 ] as string;
            string comment = args[ 3 ] as string;

            // Returns without calling the action unless slots 0 and 1 hold a progress callback and
            // a non-empty IDocumentInfo list.
            if ( pc == null || docs == null || docs.Count == 0 )
            {
                return;
            }

            ExplorerDocumentAction.Instance.CascadingCheckinDocumentsAction( pc, docs, versionTag, comment );
        }
    }
}
