/*
 * Picks a grid icon for an item through the document icon rules, treating a non-document item as
 * null, and Image returns that index's entry from the shared icon list.
 */
using CMS.Ui.Images;
using CMS.Business.Doc;
using CMS.Business.DataDriven;
using System.Drawing;
using CMS.Ui.Doc.Images;

namespace CMS.Ui.DataDriven.Forms
{
  public class DocumentDataDrivenGridViewImageFactory: IDataDrivenGridViewImageFactory
  {
    public int ImageIndex(IDataDrivenInfo info)
    {
      return DocumentImageUtil.GetImageIndex (info as IDocumentInfo);
    }
    public Image Image (IDataDrivenInfo info)
    {
      return CMSImageList.Instance.Icons.Images[ImageIndex (info)];
    }
  }
}
