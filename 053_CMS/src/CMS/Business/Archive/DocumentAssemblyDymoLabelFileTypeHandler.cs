using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using System.Xml;

using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Util;
using CMS.Business.Tag.Language;
using CMS.Business.Tag.Language.Standard;
using CMS.Business.Archive;

namespace CMS.Business.Archive
{
    /// <summary>
    /// Handler for label-printer template files. It only reads placeholder tags; compile, assembly
    /// and substitution do nothing here and return true or empty results.
    /// </summary>
    public class DocumentAssemblyDymoLabelFileTypeHandler : IDocumentAssemblyFileTypeHandler
    {
        #region Member Variables
        private List<string> supportedTypes = null;
        #endregion

        #region Constructors and Finalizers
        public DocumentAssemblyDymoLabelFileTypeHandler()
        {
            supportedTypes = new List<string>()
            {
                ".label", ".lwl"
            };
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets collection of the file types that are supported
        /// by the document assembly handler.
        /// </summary>
        public List<string> SupportedTypes
        {
            get
            {
                return supportedTypes;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Checks whether the Compiler can create a compiled document for 
        /// a given template document.
        /// </summary>
        /// <param name="documentInfo">The templated document being processed.</param>
        /// <returns>true if it can, otherwise false.</returns>
        public bool Supports(IDocumentInfo documentInfo)
        {
            // The extension is lower-cased and the comparison is also case-insensitive, so
            // "A.LABEL" matches ".label". A name with no extension yields an empty string and
            // matches nothing.
            string extension = Path.GetExtension(documentInfo.Name).ToLower();
            foreach (string e in supportedTypes)
            {
                if (String.Compare(extension, e, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Gets the collection of Selectable Tags from a template document.
        /// </summary>
        /// <returns>The list of selectable tags.</returns>
        public List<ITag> GetTags(IDocumentInfo documentInfo)
        {
            List<ITag> tags = new List<ITag>();

            // Unsupported files throw rather than return an empty list, so callers must call
            // Supports first or be ready to catch.
            if (!Supports(documentInfo))
            {
                throw new ApplicationException(documentInfo.Name + " is not supported");
            }

            // Item2 marks a temporary download or decryption, which must be deleted once it has
            // been read.
            Tuple<string, bool> tuple = AssembledDocumentFactory.DownloadOrDecryptDocument(documentInfo);
            string location = tuple.Item1;
            bool isTemp = tuple.Item2;

            if (FileSystemLayer.FileExists(location) == false)
            {
                CMSLogger.Logger.Error("File does not exists in location '" + location + "'.");
                throw new ApplicationException(documentInfo.Name + " does not exist");
            }

            XmlTextReader reader = new XmlTextReader(location);
            reader.WhitespaceHandling = WhitespaceHandling.None;
            // DTDs are ignored and the resolver is null, so no external entities or schemas are
            // fetched while the label XML is parsed.
            reader.DtdProcessing = DtdProcessing.Ignore;
            reader.XmlResolver = null;
            bool readStyledValue = false;
            while (!reader.EOF)
            {
                if (reader.Read())
                {
                    // A StyledText element arms the flag. The next String element read after it
                    // supplies the candidate tag text, so the order of the two checks matters.
                    if (String.Compare(reader.Name, "StyledText", true) == 0)
                    {
                        reader.Read();
                        readStyledValue = true;
                    }
                    if (readStyledValue && String.Compare(reader.Name, "String", true) == 0)
                    {
                        reader.Read();
                        // The value is trimmed only for the delimiter test. The tag keeps the
                        // untrimmed reader value, so surrounding whitespace stays in the tag.
                        string tagValue = reader.Value.Trim();
                        if (tagValue.StartsWith(SpecialTagConstants.OPENING) &&
                            tagValue.EndsWith(SpecialTagConstants.CLOSING))
                        {
                            tags.Add(new PrimitiveTag(reader.Value, SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING));
                        }
                        // The flag is reset after each String element, so only the first String
                        // after a StyledText counts.
                        readStyledValue = false;
                    }
                }
            }
            // If reading throws, the reader is not closed and the temporary file is not deleted.
            reader.Close();
            if (isTemp == true)
            {
                FileSystemLayer.DeleteIfExists(location);
            }
            return tags;
        }

        /// <summary>
        /// Compiles a template document; label documents need no compilation.
        /// </summary>
        /// <param name="documentInfo">The template document being processed.</param>
        /// <param name="output">A collection of compiled file outputs.</param>
        /// <returns>Always true.</returns>
        public bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext,
            ref List<ICompilerOutput> output, bool final)
        {
            return true;
        }

        /// <summary>
	    /// Checks whether the Compiler can collate raw merged data from a source.
	    /// </summary>
	    /// <returns>true if it can, otherwise false.</returns>
	    public bool CanCollate(IDocumentInfo documentInfo)
        {
            return false;
        }     
        #endregion
        #region Document Assembly
		#region Public Methods
        /// <summary>
	    /// Handles Merge Document Tasks Extracting Data Before Merge
	    /// </summary>
        public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
        {
            return String.Empty;
        }        
        #endregion
		#endregion
        #region Text Substitution
		#region Public Methods
        /// <summary>
	    /// Handles Merge Document Tasks Extracting Data Before Merge
	    /// </summary>
        public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags)
        {
            return String.Empty;
        }
        #endregion
		#endregion
    }
}
