/*
 * Rows for the tag layout tree. Each row keeps its layout node in Tag and shows the node's label,
 * and section and tag rows pick their own icon and second-column text.
 */
using CMS.Business.Tag.Language;
using CMS.Business.DataDriven.Archive;

using CMS.Ui.Forms;
using DotNetLib.Windows.Forms;

namespace CMS.Ui.Archive.Forms
{
    public class ADocumentTagListViewItem : TreeListViewItem
    {
        public IDocumentTagLayoutNode Node
        {
            // Returns null if Tag has been replaced by something other than a layout node.
            get { return this.Tag as IDocumentTagLayoutNode; }
        }
        public ADocumentTagListViewItem(IDocumentTagLayoutNode node)
            : base(node.Label)
        {
            Tag = node;
        }
        public override string ToString()
        {
            return base.Text;
        }
    }

    public class SectionListViewItem : ADocumentTagListViewItem
    {
        public SectionListViewItem(IDocumentTagLayoutNode section) : base(section)
        {
            ImageIndex = 2;
            SubItems.Add(new TreeListViewSubItem(0));
            SubItems.Add(new TreeListViewSubItem(1));
            SubItems[0].Text = section.Label;
        }
    }

    public class TagListViewItem : ADocumentTagListViewItem
    {
        public TagListViewItem(IDocumentTagLayoutNode node) : base(node)
        {
            SubItems.Add(new TreeListViewSubItem(0));
            SubItems.Add(new TreeListViewSubItem(1));
            SubItems[0].Text = node.Label;
            // Choice, foreach and table tags show their Name in the second column; all others show
            // their Data.
            if (node.Tag is ChoiceTag || node.Tag is ForeachTag || node.Tag is TableTag)
                SubItems[1].Text = node.Tag.Name;
			else
                SubItems[1].Text = node.Tag.Data;

			// Choice, When and any collection tag get the folder icon; every other tag gets the
			// tag icon.
			if (node.Tag is ChoiceTag || 
				node.Tag is WhenTag ||
				node.Tag is ICollectionTag)
			{
				ImageIndex = 1; // Folder
			}else{
				ImageIndex = 0; // Tag
			}
        }

    }
}
