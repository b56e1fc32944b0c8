/*
 * Feeds the explorer's context menu. Two data sources report the descriptor, the selected
 * documents and an optional parent folder: one reads a tree list in the document taskpane and the
 * other a data-driven grid in the document window. DocumentMenuFactory reads a data source and
 * asks DocumentMenuCommandFactory for commands, adding a submenu for the parent folder when the
 * source names one. Only the tree-list source can name a folder, so only the taskpane menu gets
 * that submenu.
 */
using CMS.Business.Doc;
using CMS.Business.Doc.Folder;
using CMS.Business.DataDriven;
using CMS.Ui.Archive.Beta.MenuCommands;
using CMS.Ui.Doc.Folder;
using CMS.Ui.MenuCommands;
using CMS.Ui.Doc;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.Util;

namespace CMS.Ui.Forms.Document
{
    /// <summary>
    /// This datasource is used when the explorer is displayed in the document taskpane.
    /// </summary>
    public class DocumentExplorerTreeListMenuDataSource : IDocumentExplorerMenuDataSource
    {
        private DocumentExplorerTreeList treeList = null;

        public DocumentExplorerTreeListMenuDataSource(DocumentExplorerTreeList treeList)
        {
            this.treeList = treeList;
        }

        public IDDInfoDescriptor InfoDes
        {
            get { return this.treeList.InfoDes; }
        }

        public List<IDocumentInfo> SelectedDocuments
        {
            get
            {
                return this.treeList.SelectedDocuments;
            }
        }

        /// <summary>
        /// Walks from the node of the first selected document up through its parents until a node
        /// tagged with an IFolderInfo is found. An empty selection, a missing node or no folder
        /// ancestor gives null.
        /// </summary>
        public IFolderInfo Root
        {
            get
            {
                List<IDocumentInfo> documents = SelectedDocuments;
                if (documents.Count == 0)
                {
                    return null;
                }

                DevExpress.XtraTreeList.Nodes.TreeListNode node = treeList.GetNode<IFolderInfo>(documents[0].ID);
                for (; node != null && !(node.Tag is IFolderInfo); node = node.ParentNode) { };

                return node != null ? node.Tag as IFolderInfo : null;
            }
        }
    }

    /// <summary>
    /// This datasource is used when the explorer is displayed in the document window.
    /// </summary>
    public class DocumentExplorerDataGridMenuDataSource : IDocumentExplorerMenuDataSource
    {
        private Ui.DataDriven.Forms.DataDrivenGridView dataGrid = null;
        private IDDInfoDescriptor infoDes = null;

        public DocumentExplorerDataGridMenuDataSource(Ui.DataDriven.Forms.DataDrivenGridView dataGrid, IDDInfoDescriptor infoDes)
        {
            this.dataGrid = dataGrid;
            this.infoDes = infoDes;
        }

        public IDDInfoDescriptor InfoDes
        {
            get { return this.infoDes; }
        }

        /// <summary>
        /// Builds a fresh list on every read, keeping only the selected grid rows that are
        /// documents and dropping any other data-driven items.
        /// </summary>
        public List<IDocumentInfo> SelectedDocuments
        {
            get
            {
                List<IDocumentInfo> result = new List<IDocumentInfo>();
                foreach (IDataDrivenInfo info in this.dataGrid.SelectedDataDrivenInfos)
                {
                    if (info is IDocumentInfo)
                    {
                        result.Add(info as IDocumentInfo);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// Always null, so menus built from the grid never include the parent folder submenu.
        /// </summary>
        public IFolderInfo Root
        {
            get { return null; }
        }
    }

    /// <summary>
    /// This class is used to generate menu commands for documents and their
    /// parents in the explorer (both treelist and datagrid).
    /// </summary>
    public class DocumentMenuFactory: IDocumentMenuFactory
    {
        public virtual bool ShowAllCommands
        {
            get { return true; }
        }

        protected IDocumentExplorerMenuDataSource dataSource = null;

        public DocumentMenuFactory(IDocumentExplorerMenuDataSource dataSource)
        {
            this.dataSource = dataSource;
        }

        /// <summary>
        /// For a document, the commands cover the whole current selection from the data source, not
        /// only the info passed in. A folder gets the folder commands directly, and any other info
        /// yields an empty list.
        /// </summary>
        public virtual List<CMSMenuCommand> InfoMenuCommands(IInfo info)
        {
            List<CMSMenuCommand> commands = new List<CMSMenuCommand>();

            if (info is IDocumentInfo)
            {
                List<Ui.Doc.InfoDocument> docInfoDocuments = new List<Ui.Doc.InfoDocument>();
                foreach (IDocumentInfo document in this.dataSource.SelectedDocuments)
                {
                    docInfoDocuments.Add(new Ui.Doc.InfoDocument(this.dataSource.InfoDes, document));
                }

                List<ExplorerMenuCommand> documentCommands = DocumentMenuCommandFactory.Instance.GetMenuCommands(docInfoDocuments, DocumentMenuCommandsContext.EXPLORER);
                commands.AddRange(documentCommands);

                IFolderInfo folder = this.dataSource.Root;
                if (folder != null)
                {
                    List<ExplorerMenuCommand> menuCommands = DocumentMenuCommandFactory.Instance.GetMenuCommands(new InfoFolder(this.dataSource.InfoDes, folder));
                    // The separator and the submenu, titled with the folder name, are added only
                    // when the folder has at least one command.
                    if (menuCommands.Count != 0)
                    {
                        ExplorerMenuCommand parentFolderOptions = new DocumentExplorerTreeList.FolderOptionsMenuCommand(folder.Name);

                        foreach (CMSMenuCommand menuCommand in menuCommands)
                        {
                            parentFolderOptions.MenuCommands.Add(menuCommand);
                        }

                        commands.Add(new ExplorerSeparatorMenuCommand());
                        commands.Add(parentFolderOptions);
                    }
                }
            }
            else if (info is IFolderInfo)
            {
                commands.AddRange(DocumentMenuCommandFactory.Instance.GetMenuCommands(new InfoFolder(this.dataSource.InfoDes, info as IFolderInfo)));
            }

            return commands;
        }
    }
}
