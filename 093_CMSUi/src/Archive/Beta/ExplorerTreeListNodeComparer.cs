/*
 * Orders the rows of the document explorer tree list: each call gets two sub-items and compares
 * the nodes that own them. A load-more node compares greater than any other node in ascending
 * order and smaller in descending order. Folders likewise come before documents in ascending
 * order. Folder pairs follow configured name order or a category ranking, and document pairs
 * follow the sort column. Compare copies the column's current sort order and tag into fields
 * before delegating, so CompareFolders and CompareDocuments depend on Compare being the entry
 * point.
 */
using DotNetLib.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using CMS.Business.Doc;

namespace CMS.Ui.Archive.Beta
{
    using CMS.Business.Util;
    using Config;
    using Business.DataDriven;
    using Business.DataDriven.Archive;

    public class ExplorerTreeListNodeComparer : System.Collections.IComparer
    {
        /// <summary>
        /// Overwritten by every Compare call that reaches the folder and document branches, so the
        /// constructor value only matters for load-more comparisons made before that.
        /// </summary>
        public System.Windows.Forms.SortOrder Sorting
        {
            get { return sortOrder; }
            set { sortOrder = value; }
        }

        /// <summary>
        /// Selects the branch in CompareDocuments: 0 to 6 are fixed document fields, and higher
        /// indexes use the column tag's attribute.
        /// </summary>
        public int Column
        {
            get { return column; }
            set { column = value; }
        }

        private System.Windows.Forms.SortOrder sortOrder = System.Windows.Forms.SortOrder.Ascending;
        private int column = 0;
        private List<string> categories = new List<string>();
        /// <summary>
        /// Distinct first path segments of the categories, in input order. For example,
        /// "Finance\Invoices" and "Finance\Receipts" add "Finance" once. A segment's index is a
        /// top-level folder's rank.
        /// </summary>
        private List<string> rootFolderCategories = new List<string>();
        /// <summary>
        /// A document library descriptor switches top-level folders to name ordering.
        /// </summary>
        private IDDInfoDescriptor _infoDes = null;
        private string attribute = null;

        private System.Type folderType = typeof(FolderTreeListNode);
        private System.Type documentType = typeof(DocumentTreeListNode);

        public ExplorerTreeListNodeComparer(SortOrder sortOrder, int column, string[] categories, IDDInfoDescriptor infoDes)
        {
            this.sortOrder = sortOrder;
            this.column = column;
            this.categories = categories.ToList();
            _infoDes = infoDes;

            foreach (string s in categories)
            {
                // A category made only of backslashes has no parts and is kept whole.
                string[] parts = s.Split(new char[] { '\\' }, System.StringSplitOptions.RemoveEmptyEntries);
                string category = parts.Length == 0 ? s : parts[0];

                if (!rootFolderCategories.Contains(category))
                    rootFolderCategories.Add(category);
            }
        }

        public int Compare(object x, object y)
        {
            // Arguments that are not sub-items compare as equal.
            ContainerListViewSubItem subItemx = x as ContainerListViewSubItem;
            ContainerListViewSubItem subItemy = y as ContainerListViewSubItem;

            if (subItemx == null || subItemy == null)
                return 0;

            // Stays 1 when the pair matches none of the node-type branches below, so x is reported
            // greater.
            int retVal = 1;

            if (subItemx.Item is LoadMoreTreeListNode && subItemy.Item is LoadMoreTreeListNode)
            {
                return 0;
            }
            if (subItemx.Item is LoadMoreTreeListNode || subItemy.Item is LoadMoreTreeListNode)
            {
                // With x a load-more node and y a document, ascending gives 1 and descending gives
                // -1.
                retVal = subItemx.Item is LoadMoreTreeListNode ? 1 : -1;
                if (sortOrder == SortOrder.Descending)
                    retVal *= -1;

                return retVal;
            }

            // For every other pair, the direction comes from the column's current sort order, and
            // the attribute of a field column from the column's tag.
            sortOrder = subItemx.Item.ListView.Columns[column].SortOrder;
            attribute = subItemx.Item.ListView.Columns[column].Tag as string;

            if (subItemx.Item is FolderTreeListNode && subItemy.Item is FolderTreeListNode)
                retVal = CompareFolders(subItemx.Item, subItemy.Item);
            else if (subItemx.Item is DocumentTreeListNode && subItemy.Item is DocumentTreeListNode)
                retVal = CompareDocuments(subItemx.Item, subItemy.Item);
            else if (subItemx.Item is FolderTreeListNode && subItemy.Item is DocumentTreeListNode)
            {
                retVal = -1;
                if (sortOrder == SortOrder.Descending)
                    retVal *= -1;
            }
            else if (subItemx.Item is DocumentTreeListNode && subItemy.Item is FolderTreeListNode)
            {
                retVal = 1;
                if (sortOrder == SortOrder.Descending)
                    retVal *= -1;
            }

            return retVal;
        }

        private int CompareFolders(object x, object y)
        {
            FolderTreeListNode folder1 = (FolderTreeListNode)x;
            FolderTreeListNode folder2 = (FolderTreeListNode)y;

            int retVal = 1;

            // Default: false, false, true, false
            bool sortSchemaAsc = CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.alpha.asc", false);
            bool sortSchemaDesc = CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.alpha.desc", false);
            bool sortSubAsc = CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.schema.sub.asc", true);
            bool sortSubDesc = CMSConfigurationSettings.GetConfigBoolean("cms.doc.folders.sort.schema.sub.desc", false);

            bool alphaSorting = sortSchemaAsc || sortSchemaDesc || _infoDes is IDocumentLibraryInfoDescriptor;

            // handle document libraries differently
            if ((_infoDes is IDocumentLibraryInfoDescriptor) && !sortSchemaAsc && !sortSchemaDesc)
            {
                // For a library with neither alpha setting, the sub-folder settings pick the
                // direction. With their defaults, sortSchemaAsc becomes true, which sorts names
                // ascending.
                sortSchemaAsc = sortSubAsc;
                sortSchemaDesc = sortSubDesc;
            }

            // Both folders must be top-level, meaning each has no parent or only a parent with no
            // parent of its own. Any other pair falls to name ordering below.
            if ((folder2.ParentItem == null || folder2.ParentItem.ParentItem == null) && (folder1.ParentItem == null || folder1.ParentItem.ParentItem == null))
            {
                if (alphaSorting)
                {
                    // If alphaSorting holds but sortSchemaAsc is false, the arguments are swapped,
                    // which reverses name order before the sort order is applied.
                    if (sortSchemaAsc)
                        retVal = DocumentSortingUtil.Compare(folder1.Text.ToUpper(), folder2.Text.ToUpper());
                    else
                        retVal = DocumentSortingUtil.Compare(folder2.Text.ToUpper(), folder1.Text.ToUpper());

                    if (sortOrder == SortOrder.Descending)
                        retVal *= -1;
                }
                else
                {
                    // Folders are ranked by position in rootFolderCategories. With categories
                    // "B\x" and "A", folder B (index 0) precedes A (index 1). Folders not in the
                    // list follow all listed ones and are ordered among themselves by ID.
                    int index1 = rootFolderCategories.IndexOf(folder1.Folder.Name);
                    int index2 = rootFolderCategories.IndexOf(folder2.Folder.Name);

                    if (index1 == -1 && index2 == -1)
                        retVal = folder1.Folder.ID.CompareTo(folder2.Folder.ID);
                    else if (index1 == -1 && index2 != -1)
                        retVal = 1;
                    else if (index1 != -1 && index2 == -1)
                        retVal = -1;
                    else
                        retVal = index1.CompareTo(index2);

                    if (sortOrder == SortOrder.Descending)
                        retVal *= -1;
                }
            }
            else
            {
                // Nested folders sort by upper-cased name ascending when either ascending setting
                // is on, and the sub-folder default turns it on.
                if (sortSchemaAsc || sortSubAsc)
                    retVal = DocumentSortingUtil.Compare(folder1.Text.ToUpper(), folder2.Text.ToUpper());
                else
                    retVal = DocumentSortingUtil.Compare(folder2.Text.ToUpper(), folder1.Text.ToUpper());

                if (sortOrder == SortOrder.Descending)
                    retVal *= -1;
            }

            return retVal;
        }

        private int CompareDocuments(object x, object y)
        {
            DocumentTreeListNode doc1 = (DocumentTreeListNode)x;
            DocumentTreeListNode doc2 = (DocumentTreeListNode)y;

            // Column 0 orders by name, then by creation date, then by ID, so two documents compare
            // equal only when their IDs match.
            if (column == 0)
            {
                int result = DocumentSortingUtil.CompareDocumentsByName(doc1.Document.Name, doc2.Document.Name);

                if (result == 0)
                    result = DocumentSortingUtil.CompareDocumentsByDate(doc1.Document.Created, doc2.Document.Created);

                if (result == 0)
                    result = doc1.Document.ID.CompareTo(doc2.Document.ID);

                return result;
            }
            else if (column == 1)
                return DocumentSortingUtil.CompareDocumentsByDate(doc1.Document.Created, doc2.Document.Created);
            else if (column == 2)
                return DocumentSortingUtil.CompareDocumentsByDate(doc1.Document.Modified, doc2.Document.Modified);
            else if (column == 3)
                return DocumentSortingUtil.CompareDocumentsByOwner(doc1.Document.Owner, doc2.Document.Owner);
            else if (column == 4)
                return DocumentSortingUtil.CompareDocumentsByStatus(doc1.Document.Status, doc2.Document.Status);
            else if (column == 5)
                return DocumentSortingUtil.CompareDocumentsByVersion(doc1.Document.VersionTag, doc2.Document.VersionTag);
            else if (column == 6)
                return DocumentSortingUtil.CompareDocumentsBySize(doc1.Document.Size, doc2.Document.Size);
            else if (!string.IsNullOrEmpty(attribute))
            {
                IDataDrivenAttribute attribute1 = EntityUtil.GetAttribute(attribute, doc1.Document);
                object value1 = attribute1 == null ? null : attribute1.Value;

                IDataDrivenAttribute attribute2 = EntityUtil.GetAttribute(attribute, doc2.Document);
                object value2 = attribute2 == null ? null : attribute2.Value;

                if (value1 is int && value2 is int)
                    return DocumentSortingUtil.CompareDocumentsByInt32((int)value1, (int)value2);
                else if (value1 is System.DateTime && value2 is System.DateTime)
                    return DocumentSortingUtil.CompareDocumentsByDate((System.DateTime)value1, (System.DateTime)value2);
                else
                    return string.Compare(doc1.SubItems[column].Text, doc2.SubItems[column].Text);
            }
            else
                return string.Compare(doc1.SubItems[column].Text, doc2.SubItems[column].Text);
        }
    }
}
