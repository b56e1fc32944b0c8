/*
 * Deletes the selected documents, with or without cascading, on a background STA thread behind a
 * modal progress window. Enablement starts from DELETE permission on "oe.doc". When the first
 * document belongs to a case, update access to that case is also required. Each context state can
 * then only narrow that result. On click, documents flagged as accounting attachments are dropped
 * from the batch after a warning. The user is then asked whether to cascade, and the remaining
 * list is reversed and handed to the chosen delete action.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Exceptions;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Domain;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class DeleteMenuCommand : ExplorerDocumentMenuCommand
    {
        /// <summary>
        /// Keeps the documents whose accounting-attachment attribute is not true, in their original
        /// order; a missing attribute or null value counts as false, e.g. A (true), B (no
        /// attribute), C (false) give [B, C].
        /// </summary>
        private List<IDocumentInfo> HasNoAccountingAttachment( List<IDocumentInfo> documents )
        {
            List<IDocumentInfo> docs = new List<IDocumentInfo>();

            foreach ( IDocumentInfo doc in documents )
            {
                IDataDrivenAttribute accInfo = doc.GetAttributeForRole( "accountingattachment" );

                if ( !( bool )( accInfo?.Value ?? false ) )
                {
                    docs.Add( doc );
                }
            }


            return docs;
        }

        #region constructors

        public DeleteMenuCommand( List<InfoDocument> documents )
            : base( documents )
        {
            this.Text = "Delete (Ctrl+D)";
            this.ImageIndex = CMSImageList.Instance.Delete;
            // An empty list disables the command without touching documents[0]; otherwise only the
            // first document's descriptor decides whether the case update check applies.
            this.Enabled = documents.Count > 0 ? CMS.Business.Security.Shared.RoleController.Instance.HasPermission(
                DDMdlCache.Instance.GetModel( "oe.doc" ).ModelName,
                new[] { "DELETE" },
                Ui.Util.Authentication.Instance.LoggedOnUser.ID ) && 
                ( ( ( documents[0].InfoDescriptor is ICaseInfoDescriptor ) ? this.CheckCaseUpdateAccess( documents[0].InfoDescriptor as ICaseInfoDescriptor ) : true ) ) : false;
        }
        #endregion constructors

        #region public properties
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Every branch ANDs with the current Enabled value, so a denial from the
                // constructor is never turned back on by a context state.
                var list = new List<string>( 0 );
                switch ( value )
                {
                    case ExplorerContextState.Owner:
                        this.Enabled = this.Enabled && this.IsSupported( SecurityContextManager.SecurityAction.DELETE, list );
                        break;

                    case ExplorerContextState.NoOwner:

                        // The value is true when any selected document is not a shortcut, so in
                        // the NoOwner state deletion is allowed only when every selected document
                        // is a shortcut.
                        bool hasShortCut = this.documents.Exists( x => !( x.Document is Business.Doc.IDocumentShortcutInfo ) );

                        this.Enabled = this.Enabled && !hasShortCut && this.IsSupported( SecurityContextManager.SecurityAction.DELETE, list );
                        break;

                    case ExplorerContextState.PartialOwner:

                        var allowDelete = true;

                        // In the PartialOwner state each document must be owned by the logged-on
                        // user or be a shortcut; the scan stops at the first one that is neither.
                        foreach ( var doc in this.documents )
                        {
                            if ( doc.Document.Owner != Ui.Util.Authentication.Instance.LoggedOnUser.ID && !( doc.Document is Business.Doc.IDocumentShortcutInfo ) )
                            {
                                allowDelete = false;
                                break;
                            }
                        }

                        this.Enabled = this.Enabled & allowDelete && this.IsSupported( SecurityContextManager.SecurityAction.DELETE, list );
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

            if ( this.documents.Count == 0 )
            {
                return;
            }

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DesktopMdiParent.Instance.ClearOptions();
                ProgressWindow progressWindow = new ProgressWindow();

                if ( this.UniqueInfoId != InfoBase.INVALID_ID )
                {
                    progressWindow.TimesheetCase = this.documents[ 0 ].InfoDescriptor as ICaseInfoDescriptor;
                }

                progressWindow.Text = "Deleting";

                var selDocuments = this.DocumentInfos;
                var accDocuments = HasNoAccountingAttachment( selDocuments );

                // The difference counts flagged documents, e.g. 5 selected with 2 flagged gives 2,
                // shows the warning, and then only the other 3 go on to deletion.
                if ( ( selDocuments.Count - accDocuments.Count ) > 0 )
                {
                    if (  MessageBox.Show( "One or more of the selected documents could not be deleted due to being attached to accounts entries "
                        , DomainManager.Instance.Domain + " - Delete Document", MessageBoxButtons.OK, MessageBoxIcon.Warning ) == DialogResult.OK )
                    {
                        selDocuments = accDocuments;
                    }
                }


                // When every selected document was flagged, nothing is deleted and the cascade
                // prompt is never shown.
                if ( selDocuments.Count == 0 )
                {
                    return;
                }

                // The cascade prompt receives the full selection from DocumentInfos, while the
                // delete action later receives the filtered list.
                bool? cascade = CascadingActionsRequestHelper.PerformCascadingDelete( this.DocumentInfos, DocumentMenuCommandsContext.EXPLORER );

                // A null answer means the prompt was cancelled, and nothing is deleted.
                if ( !( cascade.HasValue ) )
                {
                    return;
                }

                // The list is reversed in place, so the delete action receives the documents in
                // the opposite order to the selection.
                selDocuments.Reverse();
                Object[] args = new Object[] { progressWindow, selDocuments };

                if ( cascade.Value )
                {
                    var thread = new System.Threading.Thread( ExplorerDocumentAction.Instance.CascadingDeleteDocuments );
                    thread.SetApartmentState( System.Threading.ApartmentState.STA );
                    thread.Start( args );
                }

                else
                {
                    var thread = new System.Threading.Thread( ExplorerDocumentAction.Instance.DeleteDocuments );
                    thread.SetApartmentState( System.Threading.ApartmentState.STA );
                    thread.Start( args );
                }

                // The UI thread blocks here until the worker's progress reporting closes the
                // window.
                progressWindow.ShowDialog();
            }
            catch ( NotAuthorizedException ex )
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show( "You do not have permissions to delete the document(s).", DomainManager.Instance.Domain + " - Delete Document", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show( "Failed to Delete the document(s).", DomainManager.Instance.Domain + " - Delete Document", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion protected methods
    }
}
