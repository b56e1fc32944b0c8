using System.Drawing;
using System.Windows.Forms;
using CMS.Business.Doc;

namespace CMS.Document.Ui
{
    // The preview's showing and zooming, which the control's loader and its picture call.
    public partial class DocumentPreviewControl
    {
        /// <summary>
        /// Shows the downloaded preview image of the document, or "No Preview" when there is none.
        /// </summary>
        private void _OpenPreview( IDocumentInfo documentInfo, string previewFilename )
        {
            if ( string.IsNullOrEmpty( previewFilename ) )
            {
                _ClearPreview( NO_PREVIEW );
                return;
            }

            if ( picturePreview.Image != null )
            {
                picturePreview.Image.Dispose();
            }
            picturePreview.Image = Image.FromFile( previewFilename );
            previewing = documentInfo;
            _SetPreviewCaption( DocumentHelper.DocumentTitleOrName( documentInfo ) );
        }

        /// <summary>
        /// The wheel zooms the preview in or out by a tenth, down to a tenth of its size.
        /// </summary>
        private void OnPreviewMouseWheel( object sender, MouseEventArgs e )
        {
            double zoom = ZoomPercent + ( e.Delta > 0 ? 10 : -10 );
            ZoomPercent = zoom < 10 ? 10 : zoom;
        }
    }
}
