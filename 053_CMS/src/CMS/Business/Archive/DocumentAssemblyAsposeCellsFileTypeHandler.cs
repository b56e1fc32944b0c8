using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Tag.Language;
using CMS.Business.Word;

using Aspose.Cells;

namespace CMS.Business.Archive
{
	/// <summary>
	/// Template handler for Excel workbooks. It lists the tags in a workbook, copies a single
	/// template to a temp file, and replaces tags with values in place.
	/// </summary>
	public class DocumentAssemblyAsposeCellsFileTypeHandler : IDocumentAssemblyFileTypeHandler
	{
		private List<string> supportedTypes = null;

		public DocumentAssemblyAsposeCellsFileTypeHandler()
		{
			supportedTypes = new List<string>();
			supportedTypes.Add(".xls");
			supportedTypes.Add(".xlt");
			supportedTypes.Add(".xlsx");
			supportedTypes.Add(".xltx");
		}

		public List<string> SupportedTypes
		{ 
			get { return supportedTypes; } 
		}

		public bool Supports(IDocumentInfo documentInfo)
		{
			// The compare is case-insensitive because the extension is lowered and every entry in
			// supportedTypes is lower case. A name with no extension gives an empty string and so
			// is not supported.
			string extension = Path.GetExtension(documentInfo.Name).ToLower();
			foreach (string type in supportedTypes)
			{
				if (extension == type)
				{
					return true;
				}
			}
			return false;
		}

		public List<ITag> GetTags(IDocumentInfo documentInfo)
		{
			if (!Supports(documentInfo))
				throw new ApplicationException(documentInfo.Name + " is not supported");

			// Item2 tells whether the file at Item1 is a throwaway copy that this method must
			// delete once the tags are read.
			Tuple<string, bool> result = AssembledDocumentFactory.DownloadOrDecryptDocument(documentInfo);
			string location = result.Item1;
			bool deleteExtractedFile = result.Item2;

			if (!FileSystemLayer.FileExists(location))
			{
				CMSLogger.Logger.Error(string.Format("File does not exists in location '{0}'.", location));
				// The extracted copy is not deleted on this path or when an exception is thrown
				// later, because the delete only happens after a successful read.
				throw new ApplicationException(documentInfo.Name + " does not exist");
			}

			Workbook workbook = new Workbook(location);
			
			// A null or empty result yields an empty list rather than an error.
			ArrayList tagNames = TagExtractor.Extract(workbook);
			List<ITag> tags = new List<ITag>();
			if (tagNames != null && tagNames.Count != 0)
			{
				foreach (String tagName in tagNames)
				{
					// Names are normalised through TagBase.FormatName so they match the form used
					// elsewhere. Values start empty because only the tag names are gathered here.
					PrimitiveTag pTag = new PrimitiveTag(TagBase.FormatName(tagName), SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
					pTag.Value = string.Empty;
					tags.Add(pTag);
				}
			}
			if (deleteExtractedFile)
				FileSystemLayer.DeleteIfExists(location);

			return tags;
		}

		public bool Compile(IDocumentInfo documentInfo,
										  Doc.Transfer.IFileTransferContext ftContext,
										  ref List<ICompilerOutput> output, bool final)
		{
			// Workbooks need no compile step, so this always reports success.
			return true;
		}

		
		/// <summary>
		/// Determines whether a document can be collated.
		/// </summary>
		/// <param name="documentInfo">The instance of <see cref="IDocumentInfo"/></param>
		/// <returns>True if can be collated, otherwise false.</returns>
		public bool CanCollate(IDocumentInfo documentInfo)
		{
			return false;
		}

		/// <summary>
		/// Assembles a document - the first document is used as a template and subsequent 
		/// documents are collated into the template
		/// </summary>
		/// <param name="fsId">Id of the FirmSite</param>
		/// <param name="infoId">Id of the IDocumentInfo to use as a template</param>
		/// <param name="documents">The List<IDocumentInfo> of documents to collate - the first is used as the template</param>
		/// <returns>The location of the assembled document</returns>
		public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
		{
			// Only exactly one template is handled, since workbooks are never collated. An empty
			// list or two or more documents gives an empty string.
			if (documents.Count != 1)
				return string.Empty;

			//the first document is the template 
			string templateLocation = AssembledDocumentFactory.DownloadDocument(documents[0]);

			//make sure that the template exists
			if (!FileSystemLayer.FileExists(templateLocation))
			{
				CMSLogger.Logger.Error(string.Format("Template '{0}' does not exist", templateLocation));
				return string.Empty;
			}

			//build a new file name in the temp directory 
			string outputFilename = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documents[0].Name));

			// An existing temp name is treated as a failure rather than overwritten.
			if (FileSystemLayer.FileExists(outputFilename))
			{
				CMSLogger.Logger.Error(string.Format("File already exists in location '{0}'.", outputFilename));
				return string.Empty;
			}

            // Loading the template and saving it again, rather than copying the bytes, lets the
            // output format follow Extension. For example, an .xls template is saved as .xls,
            // while an .xlsx is saved as .xlsx.
            Workbook workbooky = new Workbook(templateLocation);

            AsposeSaveHelper.AsposeSave(workbooky, outputFilename, Extension(documents));

			CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
				+ "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + outputFilename +"'");
			return outputFilename;
		}

		/// <summary>
		/// Do Text Substitution on a document
		/// </summary>
		/// <param name="documentInfo">Information about the document</param>
		/// <param name="originalInfo">Information about the original document</param>
		/// <param name="tags">The tags found in the document</param>
		/// <returns></returns>
		public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags)
		{
			if (!Supports(documentInfo))
				return string.Empty;

			//make sure that the file exists
			string inputFilename = AssembledDocumentFactory.DownloadDocument(documentInfo);
			if (!FileSystemLayer.FileExists(inputFilename))
			{
				CMSLogger.Logger.Error("File does not exists in location '" + inputFilename + "'.");
				return string.Empty;
			}

			// The map ignores case, so tag names differing only in case collapse to one key. When
			// names repeat, the last tag in the list wins.
			Dictionary<string, string> tagMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
			//build a map of tags to their values
			foreach (ITag tag in tags)
			{
				tagMap[tag.Name] = tag.Value;
			}

			Workbook workbooky = new Workbook(inputFilename);
             
			AsposeCellHelper.Instance.ReplaceTags(workbooky, tagMap);

			//save the changes (originals)
            AsposeSaveHelper.AsposeSave(workbooky, inputFilename, FileSystemLayer.GetExtension(documentInfo.Name));

			return inputFilename;
		}

        /// <summary>
        /// Determines what extension to use based on the source documents extension.
        /// </summary>
        /// <param name="documents">The document list to compare.</param>
        /// <returns>If any any document is of type xlsx, return xlsx, otherwise the extension of the last document.</returns>
        private string Extension(List<IDocumentInfo> documents)
        {
            // The .xls default is returned only for an empty list. Any document with .xlsx returns
            // .xlsx at once; otherwise the last document's extension wins.
            string extension = ".xls";
            foreach (IDocumentInfo documentInfo in documents)
            {
                string fileExtension = FileSystemLayer.GetExtension(documentInfo.Name);
                if (String.Compare(fileExtension, ".xlsx", true) == 0) { return ".xlsx"; }
                extension = fileExtension;
            }

            return extension;
        }

	}
}
