/*
 * Adds a free-text note to the history of each selected document. The constructor enables the
 * command only when the logged-on user holds UPDATE permission on the "oe.doc" model. Each later
 * context-menu state replaces that with whether the selection supports UPDATE. On click, a
 * resizable multi-line dialog collects up to 500 characters. On OK, every document gets a "Note"
 * history entry stamped with the current local time, and an update notification carrying that
 * entry is raised. The nested dialog restores its last width and height from preferences when its
 * handle is created and saves them when it closes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Audit;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Forms.Util;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.Notification;
using CMS.Ui.Preference;
using CMS.Ui.Util;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class AddHistoryNoteMenuCommand : ExplorerDocumentMenuCommand
    {
        #region Constructors

        /// <summary>
        /// Instantiates a <c>AddHistoryNoteMenuCommand</c> object.
        /// </summary>
        public AddHistoryNoteMenuCommand( List<InfoDocument> documents )
            : base( documents )
        {
            this.Text = Local.Instance.GetText( 200149 );
            this.ImageIndex = CMSImageList.Instance.ShowHistory;
            // Initial enablement is a role check only; setting ContextMenuCommandState later
            // overwrites it with a selection-specific check.
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(
                DDMdlCache.Instance.GetModel( "oe.doc" ).ModelName, 
                new[] { "UPDATE" }, 
                Authentication.Instance.LoggedOnUser.ID );
        }

        #endregion

        #region public properties
        public override ExplorerContextState ContextMenuCommandState
        {
            set
            {
                // Every state, including any invalid one, takes the default branch, so the enabled
                // flag always comes from IsSupported for UPDATE and never from the role check
                // alone.
                switch ( value )
                {
                    default:
                        List<string> list = new List<string>( 0 );
                        this.Enabled = this.IsSupported( SecurityContextManager.SecurityAction.UPDATE, list );
                        break;
                }
            }
        }
        #endregion

        #region protected methods
        protected override void OnClick( EventArgs e )
        {
            base.OnClick( e );
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                DesktopMdiParent.Instance.ClearOptions();
                AddNoteForm input = new AddNoteForm();
                input.AlertIfDirty = true;
                input.Text = DomainManager.Instance.Domain;
                input.MultiLine = true;
                input.MaxLength = 500;
                input.FormBorderStyle = FormBorderStyle.Sizable;
                input.Title = ("Add Document Note");
                input.Description = ("Enter the note you want to add to the document history.");
                // Nothing is logged unless the user confirms with OK; cancelling or closing the
                // dialog leaves every history untouched.
                if ( input.ShowDialog() == DialogResult.OK )
                {
                    foreach ( IDocumentInfo doc in this.DocumentInfos )
                    {
                        // The note is trimmed, so surrounding whitespace is not stored. Each
                        // document is logged and notified in turn, so an exception partway through
                        // leaves the earlier documents with their note already written.
                        DocumentHistoryInfo history = DocumentMgmtSessionSingleton.MasterSession.Log( doc, "Note", input.Value.Trim(), DateTime.Now );
                        EventSinkResponse.Instance.Respond( new LocalObjectEventArgs( NotificationClass.DOCUMENT, NotificationType.UPDATE, history ) );
                    }
                }
            }
            catch ( Exception ex )
            {
                CMSLogger.Logger.Error(ex);
                // The cursor is reset before the message box so the wait cursor does not stay up
                // while the error is shown; the finally block resets it again on the success path.
                Cursor.Current = Cursors.Default;
                MessageBox.Show( "Failed to Rename the document(s).", DomainManager.Instance.Domain + " - Rename Document", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
        #endregion
        private class AddNoteForm : NoteInputForm
        {
            #region constants

            private const string P_WIDTH = "oe.ui.form.adddocnote.width";
            private const string P_HEIGHT = "oe.ui.form.adddocnote.height";
            private const string P_ROOT = "oe.ui.form.adddocnote";
            #endregion
            #region protected methods

            protected override void OnHandleCreated( EventArgs e )
            {
                base.OnHandleCreated( e );

                // Preferences are read under the dialog's own root key; when no size was saved
                // yet, the keys are absent and the form keeps its designed size.
                Dictionary<string, object> prefs = PreferenceController.Instance.ReadPreferences( P_ROOT );
                if ( prefs.ContainsKey( P_WIDTH ) )
                {
                    // Width and height are applied independently, so a stored width without a
                    // stored height still resizes the width.
                    this.Width = int.Parse( prefs[ P_WIDTH ] as string );
                }
                if ( prefs.ContainsKey( P_HEIGHT ) )
                {
                    this.Height = int.Parse( prefs[ P_HEIGHT ] as string );
                }
            }

            protected override void OnClosing( System.ComponentModel.CancelEventArgs e )
            {
                base.OnClosing( e );

                // Size is saved on every close, including cancel, so the next note dialog opens at
                // the size last used.
                Dictionary<string, object> prefs = new Dictionary<string, object>
                    {
                        { P_WIDTH, this.Width },
                        { P_HEIGHT, this.Height }
                    };
                PreferenceController.Instance.SavePreferences( prefs );
            }
            #endregion
        }

    }
}
