/*
 * Builds the recently used documents submenu and opens a document chosen from it. On each click
 * the parent command rebuilds its child list from RecentlyUsedManager, and each child item holds
 * one IDocumentInfo. Opening a document from a child item adds it back to the recently used list
 * through the same manager.
 */
using System;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms.Doc;
using CMS.Ui.MenuCommands;

namespace CMS.Ui.Forms {
    public class RecentlyUsedDocumentsMenuCommand : CMSMenuCommand {

        public RecentlyUsedDocumentsMenuCommand() {
            Text = "Documents...";
        }

        protected override void OnClick( System.EventArgs e ) {
            // Clearing first stops entries from earlier clicks piling up, because the list is
            // rebuilt on every click.
            MenuCommands.Clear();

            //Populate with the recently used documents
            IDocumentInfo[] RecentlyUsedDocs = RecentlyUsedManager.Instance.GetAll();

            foreach ( IDocumentInfo d in RecentlyUsedDocs ) {
                // Entries that carry the invalid document ID get no menu item.
                if ( d.ID != DocumentHelper.INVALID_DOCUMENT_ID ) {
                    MenuCommands.Add( new RecentlyUsedDocumentMenuCommand( d ) );
                }
            }
        }
    }

    public class RecentlyUsedDocumentMenuCommand : CMSMenuCommand {
        private IDocumentInfo documentInfo = null;

        public RecentlyUsedDocumentMenuCommand( IDocumentInfo documentInfo ) {
            this.documentInfo = documentInfo;
            Text = documentInfo.Name;
            ImageIndex = DocumentImageUtil.GetImageIndex( documentInfo );
        }

        protected override void OnClick( System.EventArgs e ) {
            base.OnClick( e );

            try {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                DocumentOpenHelper.OpenDocument( documentInfo );
                // The document is recorded only after OpenDocument returns, so a failed or
                // cancelled open leaves the list unchanged.
                RecentlyUsedManager.Instance.Add( documentInfo );

            } catch ( Business.Exceptions.UserCancelledException ) {
                //do nothing user has cancelled open

            } catch ( System.Exception err ) {
                CMSLogger.Logger.Error( "Opening Documents", err );
                // The cursor is reset before the message box so the wait cursor does not show
                // while the error is on screen; finally resets it again afterwards.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                System.Windows.Forms.MessageBox.Show(
                    "Failed to Open the document due to " + err + ". Check to ensure that the document is not already in use.",
                    "CMS - Open Document - Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
            } finally {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
    }
}
