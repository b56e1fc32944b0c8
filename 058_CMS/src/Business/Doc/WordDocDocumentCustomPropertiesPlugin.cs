using System.Collections.Generic;

using CMS.Business.User;

namespace CMS.Business.Doc
{
    /// <summary>
    /// Custom properties plugin for wordperfect doc. 
    /// </summary>
    public class WordDocDocumentCustomPropertiesPlugin : IDocumentCustomPropertiesPlugin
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
            // Both Word plugins share one implementation and differ only in extensions and the
            // enabled switch.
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
                // Covers binary and macro Word formats plus .html and .rtf; .docx and .dotx belong
                // to the other plugin.
                return new List<string>(new string[] { ".dot", ".dotm", ".doc", ".docm", ".html", ".rtf" });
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
                // Always on, unlike the .docx plugin, which can be switched off in configuration.
                return true;
            }
        }
    }
}
