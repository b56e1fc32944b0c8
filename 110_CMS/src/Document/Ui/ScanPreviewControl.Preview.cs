using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Scanning;
using CMS.Business.Doc;
using CMS.Ui.Scanning;

namespace CMS.Document.Ui
{
    // The preview's showing and zooming, which the control's loaders and its picture call.
    public partial class ScanPreviewControl
    {
        /// <summary>
        /// Shows the first page of the scan and remembers it as the scan on show.
        /// </summary>
        private void _OpenPreview( ScanInfo scanInfo, string previewFilename )
        {
            if ( _ShowImage( previewFilename ) )
            {
                previewing = scanInfo;
                _SetPreviewCaption( scanInfo.Name );
            }
        }

        /// <summary>
        /// Shows the first page of an extract of a scan.
        /// </summary>
        private void _OpenPreview( ScanExtract scanExtract, string previewFilename )
        {
            if ( _ShowImage( previewFilename ) )
            {
                _SetPreviewCaption( FileSystemLayer.GetFileName( scanExtract.Extract ) );
            }
        }

        private bool _ShowImage( string previewFilename )
        {
            if ( string.IsNullOrEmpty( previewFilename ) || !FileSystemLayer.FileExists( previewFilename ) )
            {
                _ClearPreview();
                return false;
            }

            if ( picturePreview.Image != null )
            {
                picturePreview.Image.Dispose();
            }
            picturePreview.Image = Image.FromFile( previewFilename );
            return true;
        }

        /// <summary>
        /// The wheel zooms the preview in or out by a tenth, down to a tenth of its size.
        /// </summary>
        private void OnPreviewMouseWheel( object sender, MouseEventArgs e )
        {
            double zoom = picturePreview.Properties.ZoomPercent + ( e.Delta > 0 ? 10 : -10 );
            picturePreview.Properties.ZoomPercent = zoom < 10 ? 10 : zoom;
        }
    }
}
