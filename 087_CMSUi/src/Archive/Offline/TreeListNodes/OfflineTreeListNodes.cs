namespace CMS.Ui.Archive.Offline.TreeListNodes
{
    using System;
    using System.IO;
    using System.Windows.Forms;

    using CMS.Business.Case;
    using CMS.Business.Doc;
    using CMS.Business.Domain;
    using CMS.Business.DataDriven;
    using CMS.Business.Security;
    using CMS.Business.Archive;

    using CMS.Ui.MenuCommands;
    using CMS.Ui.Forms.OldListView;
    using CMS.Ui.Doc.Images;
    using CMS.Ui.Images;

    /// <summary>
    /// This class enables sorting for the documents/categories in the case archive triple panel
    /// </summary>
    public class OfflineTreeListItemComparer : ITreeListViewComparer
    {
        #region Properties

        public SortOrder Sorting
        {
            get { return _sortOrder; }
            set { _sortOrder = value; }
        }

        public int Column
        {
            get { return _column; }
            set { _column = value; }
        }

        #endregion

        #region Attributes

        private SortOrder _sortOrder = SortOrder.Ascending;
        private int _column = -1;
        private Type _folderType = typeof(CategoryOfflineTreeListNode);
        private Type _documentType = typeof(DocumentOfflineTreeListNode);
        private string[] _categories = null;

        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="categories">The categories represent the document category names.</param>
        public OfflineTreeListItemComparer(string[] categories)
        {
            _categories = categories;
        }

        /// <summary>
        /// Compares two treelist nodes to determine which one comes first when displayed in the treelist
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns>An integer value representing the sort order, 1 comes after 2, 0 they are equal, -1 2 comes after 1 </returns>
        public Int32 Compare(object x, object y)
        {
            // Get the types of the treelist nodes
            Type xType = x.GetType();
            Type yType = y.GetType();

            Int32 direction = 1;

            // are we comparing two folders
            if (xType == _folderType && yType == _folderType)
            {
                // Two category nodes return without the Descending flip below, so categories keep
                // their array order whichever way the documents are sorted.
                return CompareFolders(x, y);
            }
            // are we comparing two documents
            else if (xType == _documentType && yType == _documentType)
            {
                direction = CompareDocuments(x, y);
            }
            //are we comparing a folder and a document
            else if (xType == _folderType && yType == _documentType)
            {
                // A category always sorts ahead of a document, in either direction, because this
                // return also skips the flip below.
                return -1;
            }
            //are we comparing a document and a folder
            else if (xType == _documentType && yType == _folderType)
            {
                return 1;
            }

            // update the direction
            switch (Sorting)
            {
                // Only document-to-document results reach this point. Nodes of any other type keep
                // the starting value of 1 and are flipped to -1 when Descending.
                case SortOrder.Descending:
                    direction *= -1;
                    break;
            }

            return (direction);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Int32 CompareFolders(object x, object y)
        {
            // Compare the the folder type by their order in the array instead of their names.
            Int32 xIndex = FindRootFolderIndex(x.ToString());
            // A name missing from the categories array gets -1, so unknown categories sort ahead
            // of every listed one. With an empty array every category gets -1 and compares as
            // equal, leaving the order to the sort routine.
            Int32 yIndex = FindRootFolderIndex(y.ToString());

            return xIndex.CompareTo(yIndex);

        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Int32 CompareDocuments(object x, object y)
        {
            // Cast object into document nodes
            DocumentOfflineTreeListNode xDoc = (DocumentOfflineTreeListNode)x;
            DocumentOfflineTreeListNode yDoc = (DocumentOfflineTreeListNode)y;

            // Sort the desired column from the case archive
            if (_column == 0)
            {
                // Columns 0 to 3 match the header order: name, created, modified, owner. Any other
                // value, including the default of -1, falls back to creation time.
                return CompareDocumentsByName(xDoc.Document.Name, yDoc.Document.Name);
            }
            else if (_column == 1)
            {
                return CompareDocumentsByCreation(xDoc.Document.Created, yDoc.Document.Created);
            }
            else if (_column == 2)
            {
                return CompareDocumentsByModified(xDoc.Document.Modified, yDoc.Document.Modified);
            }
            else if (_column == 3)
            {
                return CompareDocumentsByOwner(xDoc.Document.Owner, yDoc.Document.Owner);
            }

            // Default to sorting by create time
            return CompareDocumentsByCreation(xDoc.Document.Created, yDoc.Document.Created);
        }

        /// <summary>
        /// Compares two documents to determine which comes first, they are compared alphabetically based upon the document name
        /// </summary>
        /// <param name="documentX"></param>
        /// <param name="documentY"></param>
        /// <returns>An integer value representing the sort order</returns>
        private Int32 CompareDocumentsByName(String documentX, String documentY)
        {
            // This is an ordinal, culture-sensitive string comparison. It throws if the name of x
            // is null, and a null name on y sorts first.
            return documentX.CompareTo(documentY);
        }

        /// <summary>
        /// Compares two documents to determine which comes first, they are compared based upon the document creation date
        /// </summary>
        /// <param name="documentX"></param>
        /// <param name="documentY"></param>
        /// <returns>An integer value representing the sort order</returns>
        private Int32 CompareDocumentsByCreation(DateTime documentX, DateTime documentY)
        {
            return documentX.CompareTo(documentY);
        }

        /// <summary>
        /// Compares two documents to determine which comes first, they are compared based upon the document modified date
        /// </summary>
        /// <param name="documentX"></param>
        /// <param name="documentY"></param>
        /// <returns>An integer value representing the sort order</returns>
        private Int32 CompareDocumentsByModified(DateTime documentX, DateTime documentY)
        {
            return documentX.CompareTo(documentY);
        }

        /// <summary>
        /// Compares two documents to determine which comes first, they are compared based upon the document owner id
        /// </summary>
        /// <param name="documentX"></param>
        /// <param name="documentY"></param>
        /// <returns>An integer value representing the sort order</returns>
        private Int32 CompareDocumentsByOwner(Int32 documentX, Int32 documentY)
        {
            // Owner is compared as a numeric id, not as the owner text shown in the column.
            return documentX.CompareTo(documentY);
        }

        /// <summary>
        /// Compares a name of the category against a list of folders/categories that you need to compare against.
        /// It returns the location of where this name is located out of a specific list of folders.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>An integer value representing the name's position in the folders/categories array</returns>
        private Int32 FindRootFolderIndex(String name)
        {
            Int32 result = -1;

            // The first exact, case-sensitive match wins, so a name that appears twice always
            // takes its lower index.
            for (Int32 i = 0; i < _categories.Length; i++)
            {
                if (name.Equals(_categories[i]))
                {
                    result = i;
                    break;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Base class to represent a local treelist node
    /// </summary>
    public abstract class BaseOfflineTreeListNode : TreeListNode
    {
        #region Methods

        public abstract void Initialize();

        #endregion

        #region Properties

        public BaseTreeListView TreeListView { get { return _treeListView; } }

        public virtual CMSMenuCommand[] ContextMenuItems { get { return _contextMenuItems; } }

        #endregion

        #region Attributes

        private BaseTreeListView _treeListView = null;

        protected CMSMenuCommand[] _contextMenuItems = new CMSMenuCommand[] { };

        #endregion

        #region Constructors

        public BaseOfflineTreeListNode(BaseTreeListView treeListView, String text)
        {
            this.Text = text;
            _treeListView = treeListView;
            // Every node starts with the folder icon. Document nodes replace it in their own
            // constructor.
            this.ImageIndex = CMSImageList.Instance.Folder;

            // Create the sub item fields for the document's meta data
            SubItems.Add("");
            SubItems.Add("");
            SubItems.Add("");
        }

        #endregion

        #region Methods

        public override String ToString()
        {
            return this.Text;
        }

        #endregion
    }

    /// <summary>
    /// A node to represent a Category where the local documents are stored on disk
    /// </summary>
    public class CategoryOfflineTreeListNode : BaseOfflineTreeListNode
    {
        #region Constructors

        public CategoryOfflineTreeListNode(BaseTreeListView treeListView, String text)
            : base(treeListView, text)
        {
        }

        public override void Initialize()
        {
            // The context menu is built here and not in the constructor, because the viewer calls
            // Initialize only after the node has been added to its parent.
            _contextMenuItems = new CMSMenuCommand[] { new MenuCommands.NewOfflineDocumentMenuCommand(this.TreeListView) };
        }

        #endregion
    }

    /// <summary>
    /// A node to represent a local document on disk
    /// </summary>
    public class DocumentOfflineTreeListNode : BaseOfflineTreeListNode
    {
        #region Properties

        public IDocumentInfo Document
        {
            get { return Tag as IDocumentInfo; }
        }

        public override CMSMenuCommand[] ContextMenuItems
        {
            get
            {
                Boolean enableSend = true;

                // The cast in the foreach throws if any selected node is not a
                // BaseOfflineTreeListNode. The type check below only protects against other
                // offline node types.
                foreach (BaseOfflineTreeListNode node in this.TreeListView.SelectedNodes)
                {
                    if (!(node is DocumentOfflineTreeListNode))
                    {
                        enableSend = false;
                        break;
                    }

                    DocumentOfflineTreeListNode docNode = node as DocumentOfflineTreeListNode;

                    // Send stays enabled only when every selected node is a document carrying the
                    // offline document id. An empty selection leaves it enabled.
                    if (docNode.Document.ID != DocumentHelper.OFFLINE_DOCUMENT_ID) // <-- Does not have ws save option
                    {
                        enableSend = false;
                        break;
                    }
                }

                // Index 1 assumes Initialize has already run and set up the two-item array. Before
                // that the array is empty and this line throws IndexOutOfRangeException.
                this._contextMenuItems[1].Enabled = enableSend;
                return this._contextMenuItems;
            }
        }
        #endregion

        #region Constructors

        public DocumentOfflineTreeListNode(BaseTreeListView treeListView, IDocumentInfo documentInfo, ICaseInfoDescriptor caseDes)
            : base(treeListView, documentInfo.Name)
        {
            // Store the document info in the tag property
            this.Tag = documentInfo;

            // Must manually to local time because .Added returns the utc time.
            this.SubItems[0].Text = documentInfo.Created.ToLocalTime().ToString(CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.ShortDateTimePattern));
            this.SubItems[1].Text = documentInfo.Modified.ToLocalTime().ToString(CMS.Business.Util.DateTimeUtil.GetCustomFormat(CMS.Business.Util.CMSDateTimePattern.ShortDateTimePattern));

            // GetAttributes throws if the workarea file is missing. The viewer checks that the
            // file exists before it creates this node.
            if ((File.GetAttributes(OfflineArchiveHelper.Instance.MakeCurrentWorkareaLocation(documentInfo)) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
            {
                // A read-only file shows no owner. A writable file shows the current Windows user
                // name.
                this.SubItems[2].Text = String.Empty;
            }
            else
            {
                this.SubItems[2].Text = System.Environment.UserName;
            }

            this.ImageIndex = DocumentImageUtil.GetImageIndex(documentInfo);

            this.IsMultiSelectable = true;
        }

        #endregion

        #region Methods

        public override void Initialize()
        {
            this._contextMenuItems = new CMSMenuCommand[] { new MenuCommands.OpenOfflineDocumentsMenuCommand(this.TreeListView), new MenuCommands.DeleteOfflineDocumentsMenuCommand(this.TreeListView) };
        }

        #endregion
    }
}
