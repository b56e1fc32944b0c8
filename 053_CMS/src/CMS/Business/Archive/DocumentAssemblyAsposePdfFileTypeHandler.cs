using System;
using System.Collections.Generic;
using System.IO;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Tag.Language;
using CMS.Business.Word;

using Aspose.Pdf.Facades;

namespace CMS.Business.Archive
{
	/// <summary>
	/// Template handler for PDFs with form fields. Tags are the AcroForm field names, and values
	/// are filled into those fields.
	/// </summary>
	public class DocumentAssemblyAsposePdfFileTypeHandler : IDocumentAssemblyFileTypeHandlerDirect
	{
		private List<string> supportedTypes = null;
		/// <summary>
		/// These expressions are not referenced anywhere in this class.
		/// </summary>
		private static string CHOICE_EXPRESSION = @"<:choice.*?</choice>";
		private static string WHEN_EXPRESSION = @"<:when.*?</when>";
		private static string OTHERWISE_EXPRESSION = @"<:otherwise.*?</otherwise>";

		public DocumentAssemblyAsposePdfFileTypeHandler()
		{
			supportedTypes = new List<string>();
			supportedTypes.Add(".pdf");
		}

		public List<string> SupportedTypes
		{ 
			get { return supportedTypes; } 
		}

		public bool Supports(IDocumentInfo documentInfo)
		{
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

        /// <summary>
        /// Extracts the tags (bookmarks) from the document.
        /// </summary>
        /// <param name="documentInfo">IDocumentInfo of the document.</param>
        /// <returns>A list of Tags (bookmarks).</returns>
		public List<ITag> GetTags(IDocumentInfo documentInfo)
		{
			List<ITag> tags = new List<ITag>();

			// A temp name is reserved before the try block so the finally can always remove it,
			// even when the support or existence checks throw.
			string filename = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));

			try
			{
				if (!Supports(documentInfo))
					throw new ApplicationException(documentInfo.Name + " is not supported");

				string location = AssembledDocumentFactory.DownloadDocument(documentInfo);
				if (!FileSystemLayer.FileExists(location))
				{
					CMSLogger.Logger.Error("File does not exist in location '" + location + "'.");
					throw new ApplicationException(documentInfo.Name + " does not exist");
				}

                // When encryption is on, the stored file is decrypted into the temp copy;
                // otherwise it is a plain copy. Either way the form is read only from the temp
                // file.
                if (CryptoLayer.EncryptionEnabled)
				    CryptoLayer.DecryptFile(location, filename);
                else
                    FileSystemLayer.FileCopy(location, filename);

				CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                    + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + filename + "'");

				Form form = new Form(filename);
				// Every field yields at least one tag (see InterpretTags). TagHelper.Add merges
				// each field's tags into the shared list.
				foreach (string field in form.FieldNames)
				{
					List<ITag> newTags = InterpretTags(field);
					if (newTags != null)
						TagHelper.Add(newTags, tags);
				}
				form.Close();
			}
			catch (Exception ex)
			{
				// Failures are logged and swallowed, so the caller gets whatever tags were
				// gathered before the error, possibly none.
				CMSLogger.Logger.Error(ex);
			}
			finally
			{
				FileSystemLayer.TryDeleteIfExists(filename);
			}
			return tags;
		}

		public bool Compile(IDocumentInfo documentInfo,
										  Doc.Transfer.IFileTransferContext ftContext,
										  ref List<ICompilerOutput> output, bool final)
		{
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
			// Only a single template is accepted, as with workbooks. The output is a byte copy of
			// it, since PDFs need no format conversion.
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

			if (FileSystemLayer.FileExists(outputFilename))
			{
				CMSLogger.Logger.Error(string.Format("File already exists in location '{0}'.", outputFilename));
				return string.Empty;
			}

			FileSystemLayer.FileCopy(templateLocation, outputFilename);
			CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + outputFilename + "'");
			return outputFilename;
		}

        /// <summary>
        /// Performs text substitution and saves the result in the given file.
        /// </summary>
        /// <param name="filename">The filename to save the result too.</param>
        /// <param name="documentInfo">The source document metadata.</param>
        /// <param name="tags">A list of tags to substitute in the source document.</param>
        /// <returns>True on success, otherwise false.</returns>
		public bool DoTextSubstitution(ref string filename, IDocumentInfo documentInfo, List<ITag> tags)
		{
			if (!FileSystemLayer.FileExists(filename))
			{
				CMSLogger.Logger.Error(String.Format("The Document {0} does not exist.", filename));
				return false;
			}

			if (CMSLogger.Logger.IsDebugEnabled)
				CMSLogger.Logger.Debug(String.Format("About to PreProcess {0} for Text Substitution.", filename));

			try
			{
				// The form is opened on a copy, so that filename can be deleted and replaced while
				// the form still holds its source open.
				string tempFile = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(filename));
				FileSystemLayer.FileCopy(filename, tempFile);
				CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                    + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

				Form form = new Form(tempFile);

				// A PDF without form fields is a success with nothing to fill, and the file is
				// left unchanged.
				if (form.FieldNames == null || form.FieldNames.Length == 0)
                {
					form.Dispose();
					FileSystemLayer.DeleteIfExists(tempFile);
					//don't throw an exception, just return
					return true;
                }

				foreach (ITag tag in tags)
				{
					// Tags without a name or value are skipped, so an empty value never blanks a
					// field the template already set.
					if ((string.IsNullOrEmpty(tag.Name)) || (string.IsNullOrEmpty(tag.Value)))
						continue;

					//Per Aspose documentation:  Please ensure if PDF document contains the form field name and your XML contains element tag name with matching value.  
                    //Otherwise you may get error.
					form.FillField(tag.Name, tag.Value);
				}

				// The result goes to a fresh temp name first. It replaces filename only after the
				// save succeeds, so a failed save leaves the original intact.
				string tempFileName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
				form.Save(tempFileName);
				CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                    + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

				// The form must be closed before its files are deleted or moved.
				form.Close();
				FileSystemLayer.DeleteIfExists(filename);

				//now have to write the file back to the store directory - since we are using Temp dir target
				FileSystemLayer.MoveFile(tempFileName, filename);

				form.Dispose();
				FileSystemLayer.DeleteIfExists(tempFile);

				return true;
			}
			catch (Exception ex)
			{
				// If an exception occurs, the temp files made so far are not removed.
				CMSLogger.Logger.Error(ex);
				return false;
			}

		}

        /// <summary>
        /// Performs text substitution and saves the result in the given file.
        /// </summary>
        /// <param name="documentInfo">Document information object.</param>
        /// <param name="originalInfo">The <see cref="IDocumentInfo"/> instance for the original document, i.e. if documentInfo is a differences document, this is for the master.</param>
        /// <param name="tags">A list of tags (bookmarks) to replace.</param>
        /// <returns>Name of the file ( this is not changed by this method).</returns>
		public string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags)
		{
			if (!Supports(documentInfo))
				return string.Empty;

			//get the document (from SDR) and store it in a temp location 
			string filename = AssembledDocumentFactory.DownloadDocument(documentInfo);
			if (!FileSystemLayer.FileExists(filename))
			{
				CMSLogger.Logger.Error("File does not exists in location '" + filename + "'.");
				return string.Empty;
			}
			//get the related tag pdf document (the document contents are ignored)
			List<IDocumentInfo> docInfoList = CMS.Business.Doc.DocumentMgmtSessionSingleton.MasterSession.GetChildDocuments(originalInfo.ID, false);
			// Redirection applies only when the original has exactly one child document whose base
			// name is "Tags", compared case-insensitively. The field values then come from that
			// document's table and not from tags.
			if ((docInfoList.Count == 1) && (String.Compare(FileSystemLayer.GetFileNameWithoutExtension(docInfoList[0].Name), "Tags", true)==0))
			{
				//use the tag fields from here - (we have assumed that the tags have already been modified to have the correct value assigned e.g. in excel)
				return DoRedirectedTextSubstitution(ref documentInfo, docInfoList[0], tags, filename);
			}

			try
			{
				//ensure that the tags are the fields on the pdf
				string tempFile = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
				FileSystemLayer.FileCopy(filename, tempFile);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                    + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

				Form form = new Form(tempFile);
				// A PDF without fields returns the unchanged downloaded file rather than an empty
				// string. An empty string here means failure.
				if (form.FieldNames == null || form.FieldNames.Length == 0)
				{
					form.Dispose();
					FileSystemLayer.DeleteIfExists(tempFile);
					return filename;
				}

				foreach (ITag tag in tags)
				{
					if ((string.IsNullOrEmpty(tag.Name)) || (string.IsNullOrEmpty(tag.Value)))
						continue;

					//Per Aspose documentation:  Please ensure if PDF document contains the form field name and your XML contains element tag name with matching value.  
                    //Otherwise you may get error.
					form.FillField(tag.Name, tag.Value);
				}

                string tempFileName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
                form.Save(tempFileName);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                    + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

                form.Close();
                FileSystemLayer.DeleteIfExists(filename);

                //now have to write the file back to the store directory - since we are using Temp dir target
                FileSystemLayer.MoveFile(tempFileName, filename);

                form.Dispose();
                FileSystemLayer.DeleteIfExists(tempFile);

                return filename;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return string.Empty;
			}
		}

        private string DoRedirectedTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo tagDocumentInfo, List<ITag> tags, string filename)
        {
            // The tag document is filled on a temp copy so that the stored tag document is never
            // modified.
            string tempWordFile = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(tagDocumentInfo.Name));
            FileSystemLayer.FileCopy(AssembledDocumentFactory.DownloadDocument(tagDocumentInfo), tempWordFile);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempWordFile + "'");

            //	replace text in word document with the tags (consistency) (we need to read the table)
            (new DocumentAssemblyAsposeWordsFileTypeHandler()).DoTextSubstitution(ref tempWordFile, tagDocumentInfo, tags);

            //	extract predifined text into Dictionary<fieldname, text value>
            Aspose.Words.Document docx = new Aspose.Words.Document(tempWordFile);
            Dictionary<string, string> csvMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // Only the first top-level table in the first section's body is read; any further
            // tables are ignored.
            Aspose.Words.NodeCollection tableCollection = docx.FirstSection.Body.GetChildNodes(Aspose.Words.NodeType.Table, false);
            if (tableCollection.Count != 0)
            {
                Aspose.Words.Tables.Table table = tableCollection[0] as Aspose.Words.Tables.Table;
                foreach (Aspose.Words.Tables.Row row in table.Rows)
                    foreach (string field in row.Cells[0].Range.Text.Split(','))
                        csvMap[field.Trim(new char[] { '\u0007' }).Trim()] = row.Cells[1].Range.Text.Trim(new char[] { '\u0007' });
            }
            
            //	tidy up
            FileSystemLayer.DeleteIfExists(tempWordFile);

            string tempFile = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
            FileSystemLayer.FileCopy(filename, tempFile);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

            // replace those fields in the pdf form
            Form form = new Form(tempFile);
            bool dirty = false;
            for (int i = 0; i < form.FieldNames.Length; i++)
            {
                CMSLogger.Logger.Debug(form.FieldNames[i]);
                FieldType fieldType = FieldType.Text;
                try
                {
                    // If the field type cannot be read, the field falls back to Text. This means
                    // an unreadable field is still filled as a string.
                    fieldType = form.GetFieldType(form.FieldNames[i]);
                }
                catch (Exception ex)
                {
                    CMSLogger.Logger.DebugFormat("Cannot find PDF field type for {0} - treating as text. {1}", form.FieldNames[i], ex);
                }
                switch (fieldType)
                {
                    // Text-like fields take the table text as written. Fields absent from the
                    // table keep their template value.
                    case FieldType.Text:
                    case FieldType.ComboBox:
                    case FieldType.MultiLineText:
                        if (csvMap.ContainsKey(form.FieldNames[i]))
                        {
                            form.FillField(form.FieldNames[i], csvMap[form.FieldNames[i]]);
                            dirty = true;
                        }
                        break;
                    case FieldType.CheckBox:
                        if (csvMap.ContainsKey(form.FieldNames[i]))
                        {
                            // A checkbox is ticked only for "true" in any case. Any other text,
                            // including "yes" or "1", unticks it.
                            form.FillField(form.FieldNames[i], string.Compare(csvMap[form.FieldNames[i]], bool.TrueString, true) == 0);
                            dirty = true;
                        }
                        break;
                }
            }

            // When no field matched, nothing is saved. The downloaded file is returned unchanged,
            // and tempFile and the open form are left behind.
            if (dirty)
            {
                string tempFileName = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(documentInfo.Name));
                form.Save(tempFileName);
                CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name
                    + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFileName + "'");

                form.Close();
                FileSystemLayer.DeleteIfExists(filename);

                //now have to write the file back to the store directory - since we are using Temp dir target
                FileSystemLayer.MoveFile(tempFileName, filename);
                FileSystemLayer.DeleteIfExists(tempFile);
            }

            return filename;
        }


		#region Private Helper Methods

		/// <summary>
		/// A field always yields at least one tag: if neither interpreter finds anything, the whole
		/// field name becomes a single primitive tag with an empty value.
		/// </summary>
		private List<ITag> InterpretTags(string field)
		{
			List<ITag> tags = new List<ITag>();

			tags.AddRange(InterpretChoiceTags(ref field));
			tags.AddRange(InterpretPrimitiveTags(ref field));
			if (tags.Count == 0)
			{
				PrimitiveTag pTag = new PrimitiveTag(TagBase.FormatName(field), SpecialTagConstants.OPENING, SpecialTagConstants.CLOSING);
				pTag.Value = string.Empty;
				tags.Add(pTag);
			}
			return tags;
		}

        
		/// <summary>
		/// This currently returns an empty list, so the fallback in InterpretTags always applies.
		/// </summary>
		private List<ITag> InterpretChoiceTags(ref string field)
		{
			List<ITag> tags = new List<ITag>();
			return tags;
		}

		private List<ITag> InterpretPrimitiveTags(ref string field)
		{
			List<ITag> tags = new List<ITag>();
			return tags;
		}
		#endregion
	}
}
