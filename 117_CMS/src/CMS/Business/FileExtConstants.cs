/*
 * Collects file extension strings in two forms: bare lower-case extensions and the same extensions
 * with a leading period. Most dotted forms are built by joining the private DOT to the bare
 * constant. The compiler folds these joins into single strings, so each pair stays in step when a
 * bare value changes. Every bare extension has a dotted partner. The reverse does not hold for
 * three literals, xlsm, pptx and ppt, which exist only in dotted form.
 */
namespace CMS.Business
{
    public static class FileExtConstants
    {
        /// <summary>
        /// Private period used only to build the dotted constants; it is not the Word template
        /// extension, which is DOT_EXT.
        /// </summary>
        private const string DOT = ".";

        // Extensions without the dot
        public const string DOT_EXT = "dot";
        /// <summary>
        /// Bare values are lower case with no period, so comparisons against file names of another
        /// case must ignore case.
        /// </summary>
        public const string DOTM_EXT = "dotm";
        public const string DOTX_EXT = "dotx";
        public const string DOC_EXT = "doc";
        public const string DOCM_EXT = "docm";
        public const string DOCX_EXT = "docx";
        public const string XLT_EXT = "xlt";
        public const string XLTX_EXT = "xltx";
        public const string XLS_EXT = "xls";
        public const string XLSX_EXT = "xlsx";
        public const string RTF_EXT = "rtf";
        public const string TXT_EXT = "txt";
        public const string HTML_EXT = "html";
        public const string HTM_EXT = "htm";
        public const string MHT_EXT = "mht";
        public const string MSG_EXT = "msg";
        public const string EML_EXT = "eml";
        public const string ODT_EXT = "odt";
        public const string XFD_EXT = "xfd";
        public const string PDF_EXT = "pdf";
        public const string TIF_EXT = "tif";
        public const string TIFF_EXT = "tiff";
        public const string JPG_EXT = "jpg";
        public const string JPEG_EXT = "jpeg";
        public const string BMP_EXT = "bmp";
        public const string EMF_EXT = "emf";
        public const string WMF_EXT = "wmf";
        public const string PNG_EXT = "png";
        public const string GIF_EXT = "gif";
        public const string OFT_EXT = "oft";
        public const string URL_EXT = "url";
        public const string WPD_EXT = "wpd";
        public const string PELF_EXT = "pelf";
        public const string PEFE_EXT = "pefe";

        // Extensions with the dot
        public const string DOT_DOC_EXT = DOT + DOC_EXT;
        public const string DOT_DOCM_EXT = DOT + DOCM_EXT;
        public const string DOT_DOCX_EXT = DOT + DOCX_EXT;
        /// <summary>
        /// Here the first DOT in the name is the period and the second is the template extension:
        /// "." + "dot" gives ".dot".
        /// </summary>
        public const string DOT_DOT_EXT = DOT + DOT_EXT;
        public const string DOT_DOTM_EXT = DOT + DOTM_EXT;
        public const string DOT_DOTX_EXT = DOT + DOTX_EXT;
        public const string DOT_XLT_EXT = DOT + XLT_EXT;
        public const string DOT_XLTX_EXT = DOT + XLTX_EXT;
        public const string DOT_XLS_EXT = DOT + XLS_EXT;
        public const string DOT_XLSX_EXT = DOT + XLSX_EXT;
        /// <summary>
        /// Written as a literal, with no bare xlsm constant to pair with.
        /// </summary>
        public const string DOT_XLSM_EXT = ".xlsm";
        public const string DOT_ODT_EXT = DOT + ODT_EXT;
        public const string DOT_RTF_EXT = DOT + RTF_EXT;
        public const string DOT_TXT_EXT = DOT + TXT_EXT;
        public const string DOT_HTML_EXT = DOT + HTML_EXT;
        public const string DOT_HTM_EXT = DOT + HTM_EXT;
        public const string DOT_MHT_EXT = DOT + MHT_EXT;
        public const string DOT_MSG_EXT = DOT + MSG_EXT;
        public const string DOT_EML_EXT = DOT + EML_EXT;
        public const string DOT_PDF_EXT = DOT + PDF_EXT;
        public const string DOT_TIF_EXT = DOT + TIF_EXT;
        public const string DOT_TIFF_EXT = DOT + TIFF_EXT;
        public const string DOT_JPG_EXT = DOT + JPG_EXT;
        public const string DOT_JPEG_EXT = DOT + JPEG_EXT;
        public const string DOT_BMP_EXT = DOT + BMP_EXT;
        public const string DOT_EMF_EXT = DOT + EMF_EXT;
        public const string DOT_WMF_EXT = DOT + WMF_EXT;
        public const string DOT_PNG_EXT = DOT + PNG_EXT;
        public const string DOT_GIF_EXT = DOT + GIF_EXT;
        public const string DOT_OFT_EXT = DOT + OFT_EXT;
        public const string DOT_URL_EXT = DOT + URL_EXT;
        public const string DOT_XFD_EXT = DOT + XFD_EXT;
        public const string DOT_WPD_EXT = DOT + WPD_EXT;
        public const string DOT_PELF_EXT = DOT + PELF_EXT;
        public const string DOT_PEFE_EXT = DOT + PEFE_EXT;
        /// <summary>
        /// The pptx and ppt forms exist only as dotted literals, with no bare counterparts.
        /// </summary>
        public const string DOT_PPTX_EXT = ".pptx";
        public const string DOT_PPT_EXT = ".ppt";
    }
}
