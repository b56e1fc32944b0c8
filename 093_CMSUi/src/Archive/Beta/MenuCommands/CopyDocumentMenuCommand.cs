/*
 * Places the selected documents on the application's cut-and-paste manager as a copy and records a
 * COPIED entry in each document's history. The constructor enables the command from the CREATE
 * permission on "oe.doc". Every context state except Invalid then re-enables it according to
 * whether the selection supports CREATE.
 */
using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc.Audit;
using CMS.Ui.Desktop;
using CMS.Ui.Doc;
using CMS.Ui.Archive.Util;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;
using CMS.Business.Doc;
using CMS.Ui.Doc.Controller;

namespace CMS.Ui.Archive.Beta.MenuCommands
{
    public class CopyDocumentMenuCommand : ExplorerDocumentMenuCommand
    {
        #region constructors

        /// <summary>
        /// Instantiates a <c>CopyDocumentMenuCommand</c> object.
        /// </summary>
        public CopyDocumentMenuCommand( List<InfoDocument> documents )
            : base( documents )
        {
            this.Text = "Copy (Ctrl+C)";
            this.ImageIndex = CMSImageList.Instance.Copy;
            this.Enabled = CMS.Business.Security.Shared.RoleController.Instance.HasPermission(
                DDMdlCache.Instance.GetModel( "oe.doc" ).ModelName,
                new[] { "CREATE" },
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
                    // The Invalid context always disables copying, whatever the permissions.
                    case ExplorerContextState.Invalid:
                        this.Enabled = false;
                        break;
                    default:
                        var list = new List<string>( 0 );
                        this.Enabled = this.IsSupported( SecurityContextManager.SecurityAction.CREATE, list );
                        break;
                }
            }
        }
        #endregion public properties

        #region protected methods

        protected override void OnClick( EventArgs e )
        {
            base.OnClick( e );

            // The copy is registered before any logging, so the documents are on the clipboard
            // even if writing history later fails.
            DocumentCutAndPasteManager.Instance.Copy( this.DocumentInfos );

            // If any selected document is a shortcut, no history entry is written for any document
            // in the selection, not only for the shortcut.
            bool hasShortCut = this.documents.Exists( d => d.Document is IDocumentShortcutInfo );
            if ( !( hasShortCut ) )
            {
                foreach ( var doc in this.DocumentInfos )
                {
                    DocumentMgmtSessionSingleton.MasterSession.Log( doc, DocumentHistoryInfo.Operations.COPIED, string.Empty );
                }
            }
        }
        #endregion protected methods
    }
}
