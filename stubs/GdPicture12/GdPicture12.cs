// Stand-in for GdPicture12, a licensed imaging and OCR engine that is not here. It is plain: no licence key
// is accepted and no document loads, so the PDF indexer keeps the text it has from its other extractor.
namespace GdPicture12
{
    public enum GdPictureStatus
    {
        OK = 0,
        NotAvailable = 1,
    }

    public class LicenseManager
    {
        /// <summary>Refuses every key: the engine and its licensing are not here.</summary>
        public bool RegisterKEY(string key)
        {
            return false;
        }
    }

    /// <summary>A PDF document of the engine; with no engine here, no file loads.</summary>
    public class GdPicturePDF
    {
        public GdPictureStatus LoadFromFile(string filePath, bool loadInMemory)
        {
            return GdPictureStatus.NotAvailable;
        }

        public GdPictureStatus CloseDocument()
        {
            return GdPictureStatus.OK;
        }

        public int GetPageCount()
        {
            return 0;
        }

        public GdPictureStatus SelectPage(int page)
        {
            return GdPictureStatus.NotAvailable;
        }

        public bool PageHasText()
        {
            return false;
        }

        public GdPictureStatus OcrPage(string dictionary, string resourcePath, string characterSet, float dpi)
        {
            return GdPictureStatus.NotAvailable;
        }

        public string GetPageText()
        {
            return string.Empty;
        }

        public GdPictureStatus SaveToFile(string filePath, bool packDocument)
        {
            return GdPictureStatus.NotAvailable;
        }
    }
}
