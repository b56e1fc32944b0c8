using CMS.Business.Util;
using System;
using System.Collections.Generic;
using System.IO;

namespace CMS.Archive
{
    /// <summary>
    /// Document actions defined in the application, used to check if actions are support on documents.
    /// </summary>
    public class DocumentTypeManager : IDocumentTypeManager
    {
        /// <summary>
        /// Created lazily on first read of Instance and then reused, so every caller shares the
        /// same two mapping dictionaries.
        /// </summary>
        private static DocumentTypeManager instance;

        //  Keep references to action - allowable extensions and extension - actions - we add in two-way in the SetupActionMappings() method.
        private Dictionary<DocumentAction, List<DocumentExtension>> actionToExtDict = null;

        //  Maps file extensions to actions
        private Dictionary<DocumentExtension, List<DocumentAction>> extToActionDict = null;

        // The document types that stand for a group of the extensions
        private static readonly Dictionary<DocumentExtension, DocumentExtension[]> Groups = new Dictionary<DocumentExtension, DocumentExtension[]>
        {
            { DocumentExtension.Word, new[] { DocumentExtension.DOC, DocumentExtension.DOT, DocumentExtension.DOCX, DocumentExtension.DOTX, DocumentExtension.DOCM, DocumentExtension.RTF } },
            { DocumentExtension.MICROSOFTOFFICE, new[] { DocumentExtension.DOC, DocumentExtension.DOT, DocumentExtension.DOCX, DocumentExtension.DOTX, DocumentExtension.DOCM, DocumentExtension.XLS, DocumentExtension.XLSX, DocumentExtension.XLT, DocumentExtension.XLTX, DocumentExtension.XLSB, DocumentExtension.XLSM } },
            { DocumentExtension.IMAGE, new[] { DocumentExtension.TIF, DocumentExtension.TIFF } },
        };

        // Make constructor private to create singleton.
        private DocumentTypeManager ()
        {
            // initialize fields by new up ...
            actionToExtDict = new Dictionary<DocumentAction, List<DocumentExtension>>();
            // Both dictionaries must exist before SetupActionMappings runs, since AddAction writes
            // into them.
            extToActionDict = new Dictionary<DocumentExtension, List<DocumentAction>>();

            // setup action mappings
            SetupActionMappings();
        }

        /// <summary>
        /// Returns THE important instace of this class.
        /// </summary>
        public static DocumentTypeManager Instance
        {
            get
            {
                // The null check and assignment are not locked, so two threads reading Instance at
                // once can each build a separate manager.
                if (instance == null)
                {
                    instance = new DocumentTypeManager();
                }

                return instance;
            }
        }

        /// <summary>
        /// Check if an action is supported
        /// </summary>
        /// <param name="action">check following action => could be GetPreview / GetHighlights / OpenInOffice</param>
        /// <param name="extension">document file extension type e.g. (doc, docx, rtf, ...)</param>
        /// <returns>True if current action can be performed on the current document type / extension</returns>
        public bool IsActionSupported(DocumentAction action, DocumentExtension extension)
        {
            List<DocumentExtension> lstExtensions;
            // TryGetValue leaves lstExtensions null for an action that was never mapped, which the
            // next check turns into false.
            actionToExtDict.TryGetValue(action, out lstExtensions);

            if (lstExtensions == null)
            {
                return false;
            }

            return lstExtensions.Contains(extension);
        }

        /// <summary>
        /// Check if an action is supported by a combination of the action and file name.
        /// </summary>
        /// <param name="action">Action to perform - can be GetPreview, GetPdf</param>
        /// <param name="fileName">File name to get extension from</param>
        /// <returns>True if action is possible to perform on file name</returns>
        public bool IsActionSupported(DocumentAction action, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                // Parse file extension to document extension type which we can act upon
                string extensionStr = Path.GetExtension(fileName);
                // Path.GetExtension returns an empty string for a name with no dot or ending in a
                // dot, so such names are never supported.
                if (string.IsNullOrEmpty(extensionStr))
                {
                    return false;
                }

                // Some extensions includes .something, remove .
                extensionStr = extensionStr.TrimStart(new char[] { '.' });
                // Matching ignores case, so "report.Docx" resolves to DOCX; a name that matches no
                // member throws ArgumentException, caught below as false.
                DocumentExtension extension = (DocumentExtension)Enum.Parse(typeof(DocumentExtension), extensionStr, true);

                return IsActionSupported(action, extension);
            }
            catch (ArgumentException)
            {
                // Extensions outside the enum are an expected outcome here, so they return false
                // without being logged.
                return false;
            }
            catch (Exception ex)
            {
                // Any other failure is logged and reported as not supported rather than passed on
                // to the caller.
                CMSLogger.Logger.Error("Error while checking is supported", ex);
                return false;
            }
        }

        /// <summary>
        /// Setup all action mappings between actions and extensions - 
        /// here all actions to work with documents are setup, new actions can be added afterwards as well.
        /// </summary>
        private void SetupActionMappings()
        {
            // Get PDF actions
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.DOC);
            // Calling AddAction twice with the same pair adds a duplicate entry to both lists;
            // lookups still work because they only use Contains.
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.DOT);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.DOCX);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.DOTX);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.PDF);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.XLS);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.XLSX);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.XLT);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.XLTX);
            AddAction(DocumentAction.ConvertToPdf, DocumentExtension.RTF);
        }

        /// <summary>
        /// Add action extension mapping both ways - the current extension is related to the other one ;)
        /// </summary>
        /// <param name="action">Action which needs adding</param>
        /// <param name="extension">Document extension type</param>
        private void AddAction(DocumentAction action, DocumentExtension extension)
        {
            // Action to extension
            if (!actionToExtDict.ContainsKey(action))
            {
                // Each action gets its list on first use, so only actions added in
                // SetupActionMappings ever have an entry.
                actionToExtDict[action] = new List<DocumentExtension>();
            }

            // Action - both ways
            List<DocumentExtension> lstExtensions = actionToExtDict[action];
            lstExtensions.Add(extension);

            // Extension to action
            if (!extToActionDict.ContainsKey(extension))
            {
                // The reverse map is filled in step with the forward one, keeping both directions
                // in agreement for every added pair.
                extToActionDict[extension] = new List<DocumentAction>();
            }

            // Extension - both ways
            List<DocumentAction> lstActions = extToActionDict[extension];
            lstActions.Add(action);
        }

        /// <summary>
        /// Check if a file name is an extension of a specific doc type.
        /// </summary>
        /// <param name="fileName">Filename to check</param>
        /// <param name="extension">Document extension type</param>
        /// <returns>True if file name has the same extension as the doc type</returns>
        public bool IsDocumentType(string fileName, DocumentExtension extension)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return false;
            }

            try
            {
                // Parse file extension to document extension type which we can act upon
                string extensionStr = Path.GetExtension(fileName);
                if (string.IsNullOrEmpty(extensionStr))
                {
                    return false;
                }

                // Some extensions includes .something, remove .
                extensionStr = extensionStr.TrimStart(new char[] { '.' });

                // The starting value is only needed to satisfy the out parameter; TryParse
                // overwrites it whatever the outcome.
                DocumentExtension parsedExtension = DocumentExtension.DOC;
                // TryParse returns false for unknown extensions instead of throwing, so here the
                // ArgumentException handler acts only as a fallback.
                if(!Enum.TryParse(extensionStr, true, out parsedExtension))
                {
                    return false;
                }

                // True when the parsed extension equals the one asked for, ignoring case, or is one
                // of the group it names; "a.DOC" matches DOC and Word, but "a.docx" not DOC.
                return parsedExtension == extension || (Groups.ContainsKey(extension) && Array.IndexOf(Groups[extension], parsedExtension) >= 0);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error("Error while checking is supported", ex);
                return false;
            }
        }
    }
}
