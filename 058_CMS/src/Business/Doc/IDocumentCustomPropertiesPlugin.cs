namespace CMS.Business.Doc
{
    using System.Collections.Generic;

    /// <summary>
    /// Custom plugin to extract files properties
    /// </summary>
    public interface IDocumentCustomPropertiesPlugin
    {
        /// <summary>
        /// Set document properties 
        /// </summary>
        /// <param name="docInfo">Doc info object</param>
        /// <param name="userId">user Id</param>
        /// <param name="filename">File name</param>
        /// <returns>True o success otherwise False</returns>
        bool SetDocumentProperties(IDocumentInfo docInfo, int userId, string filename);

        /// <summary>
        /// Supported extension
        /// </summary>
        List<string> SupportedExtensions { get; }

        /// <summary>
        /// Enable/Disable plugin
        /// </summary>
        bool Enabled { get; }
    }
}
