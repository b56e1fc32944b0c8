/*
 * Supplies, for each grid record, either an image-list index or an image.
 */
using System.Drawing;
using CMS.Business.DataDriven;

namespace CMS.Ui.DataDriven.Forms
{
    public interface IDataDrivenGridViewImageFactory
    {
        int ImageIndex(IDataDrivenInfo info);
        Image Image(IDataDrivenInfo info);
    }
}
