namespace CMS.Business.Doc
{
    using System.Collections.Generic;

    /// <summary>
    /// OCR interface
    /// </summary>
    public interface IOCRComponent
    {
        /// <summary>
        /// List of supported extension
        /// </summary>
        List<string> SupportExtensions { get; }

        /// <summary>
        /// Execut OCR to get text
        /// </summary>
        /// <param name="imageLocation">Image location</param>
        /// <returns>Extracted text</returns>
        string ExtractText(string imageLocation);
    }
}
