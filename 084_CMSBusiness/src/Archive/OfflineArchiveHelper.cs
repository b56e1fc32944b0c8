using System;

using CMS.Archive;
using CMS.Config;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Ui;
using CMS.Ui.Doc;

namespace CMS.Business.Archive
{
    /// <summary>
    /// Represents an offline archive helper.
    /// This class provides the algorithm for determining the work area location for documents which
    /// have become unarchived.
    /// </summary>
    public class OfflineArchiveHelper
    {
        public static int MAX_DOCUMENT_LENGTH = 95;
        public static OfflineArchiveHelper Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Private implementation details.
        /// </summary>
        private OfflineArchiveHelper()
        {

        }
        ///<summary>
        ///Make sure there are no invalid characters in the name of the document.
        ///Also, the name of the document can be at most 95 characters
        ///</summary> 
        ///<param name="documentName">the name of the document</param> 
        ///<returns>Return the validated string.</returns> 
        public string ValidateDocumentName(string documentName)
        {
            //remove the extension
            string documentExtension = "";
           
            // A name with no dot keeps an empty extension; only the text after the last dot is
            // counted as extension.
            int lastIndexOfDot = documentName.LastIndexOf(".");
            if (lastIndexOfDot != -1)
            {
                documentExtension  = documentName.Substring(lastIndexOfDot,
                                                                   documentName.Length - lastIndexOfDot);
                documentName = documentName.Substring(0, lastIndexOfDot);
            }

            //validate the length
            if(documentName.Length > MAX_DOCUMENT_LENGTH)        
            {
                // The 95 limit is applied before invalid strings are removed, so the result can be
                // shorter than 95; the extension is not counted.
                documentName = documentName.Substring(0,MAX_DOCUMENT_LENGTH);
            }

            //invalid characters
            foreach ( string invalidString in ArchiveConstants.DISSALLOW )
            {
                documentName = documentName.Replace(invalidString, "");
                if (documentExtension.Length > 0)
                    documentExtension = "." + documentExtension.Substring(1).Replace(invalidString, "");
            }

            //attach the extention and return
            documentName = documentName + documentExtension;
            return documentName;
        }

        /// <summary>
        /// Make the offline work area location for the specified document version.
        /// </summary>
        /// <param name="documentInfo">the document version</param>
        /// <returns>string representing the path of the document</returns>
        public string MakeCurrentWorkareaLocation (IDocumentInfo documentInfo)
        {
            string nonVersionedLocation = DocPathFormatter.MakeNonVersionedWorkareaLocation(documentInfo);
            // An existing copy without a version takes priority over the versioned path.
            if (FileSystemLayer.FileExists(nonVersionedLocation))
            {
                return nonVersionedLocation;
            }
            else
            {
                return DocPathFormatter.MakeWorkareaLocation(documentInfo);
            }
        }

        private static OfflineArchiveHelper _instance = new OfflineArchiveHelper();
    }
}
