using System;
using System.Collections.Generic;
namespace CMS.Business.Search
{
    /// <summary>
    /// Interface for OCR component implementations.
    /// Implemented as separate plugin.
    /// </summary>
    public interface IOCRComponent
    {
        /// <summary>
        /// The file extensions this OCR plugin accepts. Check a file against this list before
        /// calling ExtractText.
        /// </summary>
        List<String> SupportExtensions { get; }
        /// <summary>
        /// Takes the path to an image file and returns the recognised text.
        /// </summary>
        String ExtractText(String imageLocation);
    }
}
