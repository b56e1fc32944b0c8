/*
 * Tells the user interface which documents the word-processing assembly handler covers, matching
 * six template and document extensions, and allows collation for exactly those documents.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyAsposeWordsFileTypeUiHandler : IDocumentAssemblyFileTypeUiHandler
    {
        private List<string> supportedTypes = null;
        public DocumentAssemblyAsposeWordsFileTypeUiHandler()
        {
            // Entries must stay lower-case with a leading dot, because Supports compares them
            // exactly against a lower-cased extension.
            this.supportedTypes = new List<string>();
            this.supportedTypes.Add(".dot");
            this.supportedTypes.Add(".doc");
            this.supportedTypes.Add(".docx");
            this.supportedTypes.Add(".dotx");
            this.supportedTypes.Add(".html");
            this.supportedTypes.Add(".rtf");
        }

        public List<string> SupportedTypes
        {
            get { return supportedTypes; }
        }

        public bool Supports(IDocumentInfo documentInfo)
        {
            string extension = System.IO.Path.GetExtension(documentInfo.Name).ToLower();
            foreach (string fileType in supportedTypes)
            {
                if (extension == fileType)
                {
                    return true;
                }
            }

            return false;
        }

        public bool CanCollate(IDocumentInfo documentInfo)
        {
            // Any supported document can be collated, so CanCollate always gives the same answer
            // as Supports.
            return Supports(documentInfo);
        }               
    }
}
