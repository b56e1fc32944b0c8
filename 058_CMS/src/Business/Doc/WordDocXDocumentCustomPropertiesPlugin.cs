using System.Collections.Generic;

using CMS.Config;
using CMS.Business.User;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Custom properties plugin for wordperfect docx. 
    /// </summary>
    public class WordDocXDocumentCustomPropertiesPlugin : IDocumentCustomPropertiesPlugin
    {
        /// <summary>
        /// Sets the custom properties.
        /// </summary>
        /// <param name="documentInfo">The document info.</param>
        /// <param name="userId">The user id.</param>
        /// <param name="filename">Name of the file.</param>
        /// <returns>True if the custom properties were set, false otherwise.</returns>
        public bool SetDocumentProperties(IDocumentInfo documentInfo, int userId, string filename)
        {
            return WordDocumentCustomPropertiesShared.SetDocumentProperties(documentInfo, userId, filename);
        }

        /// <summary>
        /// Gets the supported extensions.
        /// </summary>
        /// <value>The supported extensions.</value>
        public List<string> SupportedExtensions
        {
            get
            {
                // Only the OOXML non-macro formats; .docm and .dotm are handled by the binary
                // plugin.
                return new List<string>(new string[] { ".docx", ".dotx"});
            }
        }

        /// <summary>
        /// Gets a value indicating whether the plugin is enabled.
        /// </summary>
        /// <value><c>true</c> if enabled; otherwise, <c>false</c>.</value>
        public bool Enabled
        {
            get
            {
                // Defaults to enabled when the setting is absent.
                return CMSConfigurationSettings.GetConfigBoolean("cms.doc.custom.properties.docx.standard", true);
            }
        }
    }
}
