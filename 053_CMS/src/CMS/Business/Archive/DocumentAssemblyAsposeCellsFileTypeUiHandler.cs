/*
 * Tells the user interface which documents the spreadsheet assembly handler covers, namely .xls
 * and .xlt files matched by extension, and declares that none of them can be collated.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using System.IO;

namespace CMS.Business.Archive
{
    public class DocumentAssemblyAsposeCellsFileTypeUiHandler : IDocumentAssemblyFileTypeUiHandler
    {
        private List<string> supportedTypes = null;
        public DocumentAssemblyAsposeCellsFileTypeUiHandler()
        {
            this.supportedTypes = new List<string>();
            this.supportedTypes.Add(".xls");
            this.supportedTypes.Add(".xlt");
        }

        public List<string> SupportedTypes
        {
            get { return supportedTypes; }
        }

        public bool Supports(IDocumentInfo documentInfo)
        {
            // The extension is lower-cased and keeps its dot, so "Book.XLS" gives ".xls"; a name
            // without an extension gives an empty string and matches nothing.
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
          // Collation is refused even for the types this handler supports.
          return false;
        }               
    }
}
