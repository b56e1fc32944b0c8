using System;
using System.Collections;
using System.Windows.Forms;

using log4net;

using CMS.Ui;
using CMS.Ui.Images;
using CMS.Ui.Doc.Images;
using CMS.Ui.Forms;
using CMS.Ui.Doc;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Util;
using CMS.Search;

using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.DataDriven.Archive;
using System.Collections.Generic;
using CMS.Business.Exceptions;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
    /// <summary>
    /// DocumentTreeNode represents a document node in an tree view.
    /// (Typically the document node would be under a date node and the date node would
    /// be under an inbox folder node.)
    /// </summary>
    public class DocumentTreeNode : CMS.Ui.Case.TreeNodes.InfoTreeNode
    {
        /// <summary>
        /// The open action used on double click.
        /// </summary>
        private SearchResultOpenActionType actionType = SearchResultOpenActionType.CONFIGURED;

        /// <summary>
        /// Constructor
        /// </summary>
        public DocumentTreeNode() : base() { }

        /// <summary>
        /// Gets/sets the InfoDescriptor. Also sets the node's text if the document name has been set.
        /// </summary>
        public override IDDInfoDescriptor InfoDescriptor
        {
            get
            {
                return base.InfoDescriptor;
            }
            set
            {
                IDocumentInfoDescriptor document = value as IDocumentInfoDescriptor;
                // Anything that is not a document descriptor is ignored, leaving the node
                // untouched.
                if (document == null)
                    return; // EARLY RETURN

                // Entities of the plain document model get a file-type icon from the name; other
                // models get the shortcut variant, compared without regard to case.
                if (string.Compare(document.ModelId, CMS.Business.DataDriven.KnownDataDrivenEntities.DOCUMENT, true) == 0)
                {
                    ImageIndex = SelectedImageIndex = DocumentImageUtil.GetImageIndex(value.Name);
                }
                else
                {
                    ImageIndex = SelectedImageIndex = DocumentImageUtil.GetShortcutImageIndex(value.Name);
                }
                
                base.InfoDescriptor = document;

                // Text is only assigned when it differs, which avoids a needless repaint of the
                // node.
                if (!string.Equals(Text, document.Name))
                {
                    Text = document.Name;
                }

                if (this.TreeView != null)
                {
                    ((BaseTreeView)this.TreeView).InvalidateProperties();
                }
            }
        }

        public override void Initialize()
        {
            Text = InfoDescriptor.Name;
        }

        /// <summary>
        /// Gets the MenuCommands.
        /// </summary>
        public override ArrayList MenuCommands
        {
            get
            {
                IDocumentInfoDescriptor jobDesc = this.InfoDescriptor as IDocumentInfoDescriptor;
                // The full document is fetched on every menu request; if it no longer exists the
                // menu is empty.
                IDocumentInfo document = BusinessAdapter.Instance.Document.GetDocument(jobDesc.ID);

                if (document == null)
                {
                    return new ArrayList(0);
                }

                IDDInfoDescriptor desc = ConvertUtil.ToDescriptor(document.InfoID);

                // When the info ID does not convert to a descriptor, the cached document library
                // entry for that ID is used instead; if neither is found the menu stays empty.
                if (desc == null) // not a DD, probably an archive id - can be either an archived ad document or an archived workspace document.
                {
                    IDocumentLibraryInfo library =
                        (DocumentLibraryUtil.Instance.LibraryCache.ContainsKey(document.InfoID)
                        ? DocumentLibraryUtil.Instance.LibraryCache[document.InfoID]
                        : null
                        );

                    if (library != null)
                    {
                        desc = new DocumentLibraryInfoDescriptor(library);
                    }
                }

                List<ExplorerMenuCommand> menuCommands = new List<ExplorerMenuCommand>();

                if (desc != null)
                {
                    menuCommands = Ui.Archive.Beta.MenuCommands.DocumentMenuCommandFactory.Instance.GetMenuCommands(new InfoDocument(desc, document), DocumentMenuCommandsContext.TREE_NAVIGATOR);
                }
                
                return new ArrayList(menuCommands);
            }
        }
        /// <summary>
        /// Performs an open primary action - same as default, unless over-ridden.
        /// </summary>
        public override void OnDoubleClick()
        {
            try
            {
                IDocumentInfoDescriptor info = this.InfoDescriptor as IDocumentInfoDescriptor;
                
                if (info == null)
                {
                    return; // EARLY RETURN
                }

                Cursor.Current = Cursors.WaitCursor;

                SearchResultOpenActionType action = ActionType;
                // CONFIGURED defers to the open action set up for the document type; any other
                // value is used as is.
                if (action == SearchResultOpenActionType.CONFIGURED)
                {
                    action = SearchResultOpenActionsManager.Instance.GetActionType(DefaultInfoTypes.Instance.DocumentType);
                }

                new DocumentSearchOpenAction().Execute(info, action);
            }
            catch (UserCancelledException)
            {
                // do nothing, user has cancelled action
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
            finally
            {
                // The cursor is reset in finally so an exception or cancel does not leave the wait
                // cursor showing.
                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Gets the defined open action for this result, or the action previous defined by a menu call via SetOpenAction()
        /// </summary>
        public SearchResultOpenActionType ActionType
        {
            get { return this.actionType; }
            set { this.actionType = value; }
        }
	}		
}
