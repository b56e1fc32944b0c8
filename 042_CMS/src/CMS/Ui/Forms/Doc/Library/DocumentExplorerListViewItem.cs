/*
 * List view item bound to one IDocumentInfo. Assigning Document sets the displayed text, with or
 * without the file extension, stores the document in Tag and chooses the icon index.
 */
using System.Windows.Forms;
using CMS.Business.Doc;
using CMS.Ui.Doc.Images;

namespace CMS.Ui.Forms.Doc.Library
{
    public class DocumentExplorerListViewItem : ListViewItem
    {
        public IDocumentInfo Document
        {
            get
            {
                return Tag as IDocumentInfo;
            }
            set
            {
                this.Text = this.showExtension ? value.DocumentTitleOrName() : FileSystemLayer.GetFileNameWithoutExtension( value.DocumentTitleOrName() );
                this.Tag = value;
                this.ImageIndex = DocumentImageUtil.GetImageIndex(value);
            }
        }

        public DocumentExplorerListViewItem(IDocumentInfo documentInfo) : this(documentInfo, true)
        {
        }

        bool showExtension = true;
        public DocumentExplorerListViewItem(IDocumentInfo documentInfo, bool showExtension)
        {
            // This must run before the Document assignment, because that setter reads
            // showExtension to build the text.
            this.showExtension = showExtension;
            this.Document = documentInfo;
        }
    }
}
