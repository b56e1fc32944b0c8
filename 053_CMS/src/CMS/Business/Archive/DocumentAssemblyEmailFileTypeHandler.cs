/*
 * Turns Outlook template files into substituted mail messages, working in two stages. GetTags
 * loads the message, writes its recipients, subject, plain body and HTML body into a scratch Word
 * document and lets the tag interpreter find tags there. DoTextSubstitution first replaces
 * recipients and subject text in the loaded message. It then converts the message body to a Word
 * file (CopyToWord), aligns the caller's tag ids with the tags found in that file, compiles it
 * (CompileDocument), and rebuilds an MHTML-based message from the result with a footer marker
 * (DoConvertToEmail). The final message is saved as an unsent .msg template. The fields fileInfo,
 * compiledFile and tagIdList persist on the instance between DoTextSubstitution calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Data;
using System.Reflection;
using System.Diagnostics;

using Aspose.Words;
using Aspose.Words.Saving;

using Aspose.Email;
using Aspose.Email.Mime;
using Aspose.Email.Mapi;

using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Domain;
using CMS.Business.Tag.Language;
using CMS.Business.Tag.Language.Interpreters;
using CMS.Business.Tag.Language.Standard;
using CMS.Business.Util;
using CMS.Business.Security.Shared;
using System.Drawing;

using MapiMessage = Aspose.Email.Mapi.MapiMessage;
using Document = Aspose.Words.Document;
using License = Aspose.Email.License;
using HeaderFooter = Aspose.Words.HeaderFooter;
using HeaderFooterType = Aspose.Words.HeaderFooterType;


namespace CMS.Business.Archive
{
	/// <summary>
	/// Compile and CanCollate do no work here; the real output comes from DoAssembly, which copies
	/// the template, and DoTextSubstitution, which builds the substituted message.
	/// </summary>
	public class DocumentAssemblyEmailFileTypeHandler : IDocumentAssemblyFileTypeHandler
	{
		#region Member Variables
        /// <summary>
        /// Extensions include the leading dot and are compared case-insensitively by Supports.
        /// </summary>
        private List<string> supportedTypes = null;
		/// <summary>
		/// Set by DoTextSubstitution to the Word copy of the message body; later calls overwrite
		/// it.
		/// </summary>
		private IDocumentInfo fileInfo = null;
		/// <summary>
		/// Path of the compiled Word document, or empty when compilation failed; File.Exists on an
		/// empty path is false, so the conversion step is then skipped.
		/// </summary>
		private string compiledFile = String.Empty;
		/// <summary>
		/// Extension of the output temp file; because it is ".msg", the save in DoTextSubstitution
		/// always sets SaveAsTemplate.
		/// </summary>
		private string mailExtension = ".msg";
        /// <summary>
        /// Ids already handed to caller tags during id alignment; entries accumulate across
        /// DoTextSubstitution calls on the same instance, because nothing in this class removes
        /// them.
        /// </summary>
        private List<TagId> tagIdList = new List<TagId>();
		#endregion

		#region Constructors and Finalizers
		public DocumentAssemblyEmailFileTypeHandler()
		{
			supportedTypes = new List<string>();
			// Only ".oft" is listed, so Supports rejects names ending in .msg, .eml or .mht, even
			// though GetMessageFormat has cases for them.
			supportedTypes.Add(".oft");      // for outlook forms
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
                // Returns the live list, so an extension a caller adds here is accepted by
                // Supports from then on.
                return supportedTypes;
            }
        }
        #endregion
		#region Selectable Tags
		#region Public Methods
        /// <summary>
        /// Checks whether the Compiler can create a compiled document for 
        /// a given template document.
        /// </summary>
        /// <param name="documentInfo">The templated document being processed.</param>
        /// <returns>true if it can, otherwise false.</returns>
        public bool Supports(IDocumentInfo documentInfo)
        {
            // Path.GetExtension keeps the dot, so "Offer.OFT" gives ".oft" and matches; a name
            // with no extension gives "" and the method returns false, while a null name makes
            // GetExtension return null and ToLower throw.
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
            // This empty list is replaced by the interpreter's result further down.
            List<ITag> tags = new List<ITag>();

            if (!Supports(documentInfo))
            {
                // Unlike DoTextSubstitution, which returns an empty string, an unsupported name
                // here is an exception.
                throw new ApplicationException(documentInfo.Name + " is not supported");
            }

            // The downloaded file is only read here; only the scratch .docx made below is deleted
            // by this method.
            string location = AssembledDocumentFactory.DownloadDocument(documentInfo);

            if (FileSystemLayer.FileExists(location) == false)
            {
                // The full path goes to the log only; the exception carries just the document
                // name.
                CMSLogger.Logger.Error("File does not exists in location '" + location + "'.");
                throw new ApplicationException(documentInfo.Name + " does not exist");
            }

            //x Extraction of Content From Email File Here
            Aspose.Email.MailMessage inmsg = Aspose.Email.MailMessage.Load(location, new MsgLoadOptions());

            // The order is To, CC, Bcc, Subject, plain body, HTML body; together they make the
            // interpreter see tags placed in headers as well as in the body.
            List<string> contentList = new List<string>();
            //x Get data From Headers
            contentList.Add(inmsg.To.ToString());
            contentList.Add(inmsg.CC.ToString());
            contentList.Add(inmsg.Bcc.ToString());

            contentList.Add(inmsg.Subject);

            //x Get Body Data
            contentList.Add(inmsg.Body);

            //x Get Data From HTML Body
            contentList.Add(inmsg.HtmlBodyText);

            //x Parse Content From Email
            DocumentBuilder builder = new DocumentBuilder();

            // Null or empty parts are skipped, so a missing CC or an empty subject adds no blank
            // line to the scratch document.
            foreach (string s in contentList)
            {
                if (String.IsNullOrEmpty(s))
                {
                    continue;
                }

                //x Append the String into The Document 
                builder.Writeln(s);
            }

            // Disposed only after every header and body value has been copied into contentList.
            inmsg.Dispose();

            // The tag interpreter reads from a file path, so the collected text is saved as a
            // temporary .docx.
            string tempFile = FileSystemLayer.GetTempFileName(".docx");

            builder.Document.Save(tempFile);

            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");

            // 2 - for preprocessing tags
            TagDocumentInterpreterManager tagMgr = new TagDocumentInterpreterManager(
                new Dictionary<int, List<ITag>>(), documentInfo);
            // The interpreter gets an empty dictionary and the template's info; its result is what
            // this method returns.
            tags = tagMgr.Interpret(tempFile);

            // The scratch file is deleted once interpretation has finished.
            FileSystemLayer.DeleteIfExists(tempFile);

            return tags;
        }
		#endregion
		#endregion
		#region Document Compilation
		#region Public Methods
        /// <summary>
        /// Compiles a template document; email templates need no compilation.
        /// </summary>
        /// <param name="documentInfo">The template document being processed.</param>
        /// <param name="output">A collection of compiled file outputs.</param>
        public bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext,
            ref List<ICompilerOutput> output, bool final)
        {
            // Always true and adds nothing to output; this handler produces its file in
            // DoTextSubstitution.
            return true;
        }

        /// <summary>
	    /// Checks whether the Compiler can collate raw merged data from a source.
	    /// </summary>
	    /// <returns>true if it can, otherwise false.</returns>
	    public bool CanCollate(IDocumentInfo documentInfo)
        {
            // Always false, so this handler never reports that it can collate merged data.
            return false;
        }        
        #endregion
		#endregion
		#region Document Assembly
		#region Public Methods
        /// <summary>
	    /// Handles Merge Document Tasks Extracting Data Before Merge
	    /// </summary>
        public string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents)
        {
            // Exactly one template is required; zero or several documents give String.Empty, the
            // failure value for every exit of this method.
            if (documents.Count != 1)
            {
                return String.Empty;
            }

			string documentFullPath = AssembledDocumentFactory.DownloadDocument(documents[0]);

            if (FileSystemLayer.FileExists(documentFullPath) == false)
            {
                CMSLogger.Logger.Error(String.Format("Template '{0}' does not exist", documentFullPath));
                return String.Empty;
            }

            // email can only have one document so we don't need to create a 
            // new folder
            string documentWorkFullPath = FileSystemLayer.GetTempFileName(
                FileSystemLayer.GetExtension(documents[0].Name));

            // A fresh temp name should not exist yet; if it does, the method refuses instead of
            // overwriting that file.
            if (FileSystemLayer.FileExists(documentWorkFullPath) == true)
            {
                CMSLogger.Logger.Error(String.Format("File already exists in location '{0}'.",
                    documentWorkFullPath));
                return String.Empty;
            }

            // The caller gets the working copy, so the downloaded template itself is left as it
            // was.
            FileSystemLayer.FileCopy(documentFullPath, documentWorkFullPath);

            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + documentWorkFullPath + "'");

            return documentWorkFullPath;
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
            // Here an unsupported document returns String.Empty rather than throwing as GetTags
            // does.
            if (!Supports(documentInfo))
            {
                return String.Empty;
            }

            string filename = AssembledDocumentFactory.DownloadDocument(documentInfo);

            if (FileSystemLayer.FileExists(filename) == false)
            {
                CMSLogger.Logger.Error("File does not exists in location '" + filename + "'.");
                return String.Empty;
            }


            // Supports has already passed, so this is ".oft" in some letter case, which matches no
            // case in GetMessageFormat and therefore loads with MsgLoadOptions.
            string extension = FileSystemLayer.GetExtension(documentInfo.Name);

            Aspose.Email.MailMessage msg = Aspose.Email.MailMessage.Load(filename, GetMessageFormat(extension));

            IPrimitiveTagInterpreterProfile angle = new PrimitiveTagProfileAngleBrackets();
            Dictionary<string, string> messageTags = new Dictionary<string, string>();

            // Each tag runs the recipient replacement on To, CC and Bcc, then the subject
            // replacement.
            foreach (ITag tag in tags)
            {
                try
                {
                    int index = msg.To.IndexOf(msg.To.Where(x => x.DisplayName.ToString().Equals(tag.Data, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault());
                    // An empty tag value leaves the placeholder recipient in place rather than
                    // removing it.
                    if (!String.IsNullOrEmpty(tag.Value) && index != -1)
                    {
                        msg.To.RemoveAt(index);
                        string[] destinations = tag.Value.Split(';');
                        foreach (string destination in destinations)
                        {
                            msg.To.Add(destination);
                        }
                    }

                    // Same first-match lookup as for To, applied to the CC list.
                    int indexCc = msg.CC.IndexOf(msg.CC.Where(x => x.DisplayName.ToString().Equals(tag.Data, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault());
                    if (!String.IsNullOrEmpty(tag.Value) && indexCc != -1)
                    {
                        msg.CC.RemoveAt(indexCc);
                        string[] destinationsCC = tag.Value.Split(';');
                        foreach (string destination in destinationsCC)
                        {
                            msg.CC.Add(destination);
                        }
                    }

                    // Same first-match lookup again, applied to the Bcc list.
                    int indexBcc = msg.Bcc.IndexOf(msg.Bcc.Where(x => x.DisplayName.ToString().Equals(tag.Data, StringComparison.CurrentCultureIgnoreCase)).FirstOrDefault());
                    if (!String.IsNullOrEmpty(tag.Value) && indexBcc != -1)
                    {
                        msg.Bcc.RemoveAt(indexBcc);
                        string[] destinationsBcc = tag.Value.Split(';');
                        foreach (string destination in destinationsBcc)
                        {
                            msg.Bcc.Add(destination);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Only the message text is logged; the subject step below still runs for this
                    // tag.
                    CMSLogger.Logger.Error(ex.Message);
                }

                // The subject replacement runs for every tag, even after a recipient error. It is
                // skipped if the subject is null or the tag data is empty.
                if (msg.Subject != null && !String.IsNullOrEmpty(tag.Data))
                {
                    // string.Replace is case-sensitive and replaces every occurrence, so tag.Data
                    // "X" and value "Acme" turn the subject "X - X" into "Acme - Acme".
                    msg.Subject = msg.Subject.Replace(tag.Data, tag.Value);
                }
            }

            List<string> contentList = new List<string>();

            try
            {
                // With a null body, the Word round trip is skipped and only the header and subject
                // edits reach the saved message.
                if (msg.Body != null)
                {
                    //Body Compiled
                    fileInfo = CopyToWord(documentInfo, filename);
                    // Uses the private overload, which also collects form fields from the Word
                    // file.
                    List<ITag> wordTags = GetTags(fileInfo, fileInfo.Name);

                    foreach (ITag messageTag in wordTags)
                    {
                        TagProfile messageProfile = messageTag.Profile;
                        TagId wordTagId = messageTag.Id;
                        int assignedCount = 0;

                        foreach (ITag documentTag in tags)
                        {
                            // Each Word tag gives its id to the first caller tag that has the same
                            // profile, is not an EmailTags profile, and whose current id is not
                            // yet in tagIdList. With Word tags W1, W2 and caller tags T1, T2 of
                            // one profile, T1 takes W1's id; on the W2 pass T1's id is already
                            // listed, so T2 takes W2's id.
                            if (documentTag.Profile.Equals(messageProfile) && messageProfile != TagProfile.EmailTags && assignedCount == 0 && !tagIdList.Contains(documentTag.Id))
                            {
                                //Assign Word TagId to Message Tag ID
                                documentTag.Id = wordTagId;
                                tagIdList.Add(documentTag.Id);
                                // Stops later caller tags from taking the same Word tag id within
                                // this pass.
                                assignedCount++;
                            }
                        }

                    }

                    // The caller's tags, now carrying Word tag ids, are compiled into the Word
                    // copy.
                    compiledFile = CompileDocument(fileInfo, tags);

                    if (File.Exists(compiledFile))
                    {
                        // DoConvertToEmail overwrites this value with another new GUID before it
                        // writes the footer marker.
                        Guid conversationId = Guid.NewGuid();
                        // The compiled document holds only the body, so the substituted subject
                        // and the recipient addresses of msg are passed in to rebuild the headers.
                        string truncEmailResponse = DoConvertToEmail(documentInfo, compiledFile, ref conversationId,
                            msg.Subject,
                            msg.To.Select(m => m.Address).ToList(),
                            msg.CC.Select(m => m.Address).ToList(),
                            msg.Bcc.Select(m => m.Address).ToList());

                        // msg is replaced by the rebuilt message, so the saved output takes its
                        // body, headers and footer marker from the conversion.
                        msg = Aspose.Email.MailMessage.Load(truncEmailResponse);

                        FileSystemLayer.TryDeleteIfExists(truncEmailResponse);
                        FileSystemLayer.TryDeleteIfExists(compiledFile);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the body path is logged, and msg is saved below in whatever state
                // it had reached.
                CMSLogger.Logger.Error(ex.Message);
            }

            string mailtempFile = FileSystemLayer.GetTempFileName(mailExtension);

            // Create outlook file object with the other attributes
            MsgSaveOptions mailSaveOptions = Aspose.Email.SaveOptions.DefaultMsgUnicode;

            if (mailExtension == ".msg")
            {
                // Always true here, because mailExtension is never changed from ".msg".
                mailSaveOptions.SaveAsTemplate = true;
            }

            // Open and save with Message format
            using (MapiMessage map = MapiMessage.FromMailMessage(msg))
            {
                // The saved file is flagged as unsent.
                map.SetMessageFlags(MapiMessageFlags.MSGFLAG_UNSENT);
                map.Save(mailtempFile, mailSaveOptions);
                CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + mailtempFile + "'");
            }

            msg.Dispose();

            //x Return Assembled Document
            return mailtempFile;
        }

        /// <summary>
        /// Converts a message file to HTML and then to .docx, and returns a new DocumentInfo whose
        /// Name is the .docx path and whose ID is the source's ID; on failure the error is logged
        /// and the info is returned without those values set.
        /// </summary>
        private IDocumentInfo CopyToWord(IDocumentInfo docInfo, string filename)
        {
            string tmpFile = FileSystemLayer.GetTempFileName(".html");
			string word = FileSystemLayer.GetTempFileName(".docx");
			IDocumentInfo root = new DocumentInfo(null, true);

			try
			{
				Aspose.Email.MailMessage msg = Aspose.Email.MailMessage.Load(filename);
				msg.Save(tmpFile, Aspose.Email.SaveOptions.DefaultHtml);
				
				CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tmpFile + "'");
				
				Aspose.Words.Document doc = new Aspose.Words.Document(tmpFile);
				doc.Save(word, SaveFormat.Docx);
				
				CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + word + "'");

				root.Name = word;
				root.ID = docInfo.ID;
				root.Modified = DateTime.Now;
			}
			catch (Exception ex)
			{
                CMSLogger.Logger.Error(ex.Message);
			}
			finally
			{
				// The intermediate HTML file is removed in every case; the .docx is kept because
				// its path is returned.
				FileSystemLayer.TryDeleteIfExists(tmpFile);
			}

			return root;
        }

        /// <summary>
        /// Rebuilds a message from a compiled Word file and saves it as a temp .msg with the given
        /// subject and recipients, returning that path; any failure is logged and null is returned.
        /// conversationId receives the GUID written into the footers.
        /// </summary>
        private string DoConvertToEmail(IDocumentInfo documentInfo, string filename, ref Guid conversationId, string subject,
            List<string> to, List<string> cc, List<string> bcc)
        {
            try
            {
                // Create Document Object From Source File
                Document doc = new Document(filename);

                // Create a document builder to insert content into the document.
                DocumentBuilder builder = new DocumentBuilder(doc);

                // The header and footer rework runs only when the first page has its own header
                // and footer.
                if (builder.PageSetup.DifferentFirstPageHeaderFooter)
                {
                    try
                    {
                        // Importing from doc into itself deep-copies nodes, so the first-page
                        // content stays where it is while its copies are added elsewhere.
                        NodeImporter importer = new NodeImporter(doc, doc, Aspose.Words.ImportFormatMode.UseDestinationStyles);

                        // Existing primary and even headers and footers are removed first, so the
                        // slots filled below hold only one entry of each type.
                        List<HeaderFooterType> hfTypesToBeRemoved = new List<HeaderFooterType>()
                        { 
                            HeaderFooterType.HeaderPrimary,  HeaderFooterType.HeaderEven,
                            HeaderFooterType.FooterPrimary,  HeaderFooterType.FooterEven
                        };

                        foreach (HeaderFooterType tagHeaderFooterType in hfTypesToBeRemoved)
                        {
                            HeaderFooter hfRemoving = GetHeaderFooter(tagHeaderFooterType, doc.FirstSection);

                            if (hfRemoving != null)
                            {
                                doc.FirstSection.HeadersFooters.Remove(hfRemoving);
                            }
                        }

                        //x Header Logic => Copy First Page Header to Primary and Even Pages
                        HeaderFooter evenNode = GetHeaderFooter(HeaderFooterType.HeaderFirst, doc.FirstSection);

                        // Without a first-page header, the primary and even headers removed above
                        // are not recreated.
                        if (evenNode != null)
                        {
                            List<HeaderFooterType> hfTypesToBeCreated = new List<HeaderFooterType>()
                            { 
                                HeaderFooterType.HeaderPrimary,  HeaderFooterType.HeaderEven
                            };

                            foreach (HeaderFooterType tagHeaderFooterType in hfTypesToBeCreated)
                            {
                                HeaderFooter hfCreating = new HeaderFooter(doc, tagHeaderFooterType);

                                doc.FirstSection.HeadersFooters.Add(hfCreating);

                                // Copies each child of the first-page header into the new header.
                                foreach (Node nChild in evenNode)
                                {
                                    hfCreating.AppendChild(importer.ImportNode(nChild, true));
                                }
                            }
                        }

                        //x Footer Logic => Copy First Page Footer to Primary and Even Pages
                        HeaderFooter oddNode = GetHeaderFooter(HeaderFooterType.FooterFirst, doc.FirstSection);

                        // Without a first-page footer, the primary and even footers stay removed
                        // until the marker loop recreates them.
                        if (oddNode != null)
                        {
                            List<HeaderFooterType> hfTypesToBeCreated = new List<HeaderFooterType>()
                            { 
                                HeaderFooterType.FooterPrimary,  HeaderFooterType.FooterEven
                            };

                            foreach (HeaderFooterType tagHeaderFooterType in hfTypesToBeCreated)
                            {
                                HeaderFooter hfCreating = new HeaderFooter(doc, tagHeaderFooterType);
                                doc.FirstSection.HeadersFooters.Add(hfCreating);

                                foreach (Node nChild in oddNode)
                                {
                                    hfCreating.AppendChild(importer.ImportNode(nChild, true));
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here is logged and the conversion continues with the headers
                        // and footers as they stand.
                        CMSLogger.Logger.Error(ex);
                    }
                }


                // a document id is put in the footers so that it can be recognised on the other side
                conversationId = Guid.NewGuid();

                // The marker goes into the primary, first-page and even footers.
                List<HeaderFooterType> hfTypes = new List<HeaderFooterType>()
                { 
                    HeaderFooterType.FooterPrimary,  HeaderFooterType.FooterFirst,
                    HeaderFooterType.FooterEven
                };

                foreach (HeaderFooterType tagHeaderFooterType in hfTypes)
                {
                    HeaderFooter hf = GetHeaderFooter(tagHeaderFooterType, doc.FirstSection);

                    // A missing footer is created, so all three footer types carry the marker.
                    if (hf == null)
                    {
                        hf = new HeaderFooter(doc, tagHeaderFooterType);
                        doc.FirstSection.HeadersFooters.Add(hf);
                    }
                    // An empty footer first gets one empty paragraph; the two below then add space
                    // before the marker.
                    if (hf.LastParagraph == null)
                    {
                        hf.AppendParagraph(string.Empty);
                    }
                    hf.AppendParagraph(string.Empty);
                    hf.AppendParagraph(string.Empty);

                    // The builder's font only serves as a style source; TagHelper.SetFont copies
                    // these values onto the marker run.
                    Aspose.Words.Font builderFont = builder.Font;
                    builderFont.Size = 7;
                    builderFont.Color = Color.FromArgb(225, 225, 225); // Very close to White in Light Gray
                    builderFont.Name = "Arial";

                    ParagraphFormat builderParagraphFormat = builder.ParagraphFormat;
                    Paragraph heardFooterParagraph = new Paragraph(doc);
                    heardFooterParagraph.ParagraphFormat.Alignment = ParagraphAlignment.Left;
                    // The marker text is the domain and the GUID joined by a colon inside square
                    // brackets.
                    Run headerFooterRun = heardFooterParagraph.AppendChild(new Run(doc, String.Format("[{0}:{1}]", DomainManager.Instance.Domain, conversationId))) as Run;

                    TagHelper.SetFont(headerFooterRun.Font, builderFont);

                    hf.AppendChild(heardFooterParagraph);
                }


                //x Convert Content To MemStream
                using (Stream stream = new System.IO.MemoryStream())
                {
                    Aspose.Words.Saving.HtmlSaveOptions hso = new Aspose.Words.Saving.HtmlSaveOptions(SaveFormat.Mhtml);
                    hso.ExportImagesAsBase64 = true;
                    // Only one header and footer per section is exported, so the marker sits in
                    // every footer type that could be chosen.
                    hso.ExportHeadersFootersMode = ExportHeadersFootersMode.FirstPageHeaderFooterPerSection;
                    doc.Save(stream, hso);

                    // The stream is rewound so that loading starts at the beginning of the saved
                    // MHTML.
                    stream.Position = 0;

                    //x Re-Read Content From MemStream as MHT format
                    using (Aspose.Email.MailMessage emlx = Aspose.Email.MailMessage.Load(stream, new MhtmlLoadOptions()))
                    {
                        //x Send "To"
                        if ((to != null) && (to.Count > 0))
                        {
                            foreach (string v in to)
                            {
                                if (String.IsNullOrEmpty(v)) continue;
                                emlx.To.Add(v);
                            }
                        }

                        //x Send "CC"
                        if ((cc != null) && (cc.Count > 0))
                        {
                            foreach (string v in cc)
                            {
                                if (String.IsNullOrEmpty(v)) continue;
                                emlx.CC.Add(v);
                            }
                        }

                        //x Send "BCC"
                        if ((bcc != null) && (bcc.Count > 0))
                        {
                            foreach (string v in bcc)
                            {
                                if (String.IsNullOrEmpty(v)) continue;
                                emlx.Bcc.Add(v);
                            }
                        }

                        // The subject comes from the caller, already substituted there.
                        emlx.Subject = subject;

                        // Always Save as Last Thing
                        using (MapiMessage map = MapiMessage.FromMailMessage(emlx))
                        {
                            // For Sending Email Templates 
                            map.SetMessageFlags(MapiMessageFlags.MSGFLAG_UNSENT);
                            string tmpFile = FileSystemLayer.GetTempFileName(".msg");
                            // Saved with default options, not as a template; the caller loads this
                            // file and saves the final template itself.
                            map.Save(tmpFile);

                            CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tmpFile + "'");
                            return tmpFile;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                // A null return makes the caller's reload throw, which its own catch logs.
                return null;
            }
        }

        /// <summary>
        /// Returns the first header or footer of the given type in the section, or null when there
        /// is none or the section is null.
        /// </summary>
        private static HeaderFooter GetHeaderFooter(HeaderFooterType hfType, Section section)
        {
            if (section == null)
            {
                return null;
            }

            HeaderFooterCollection hfs = section.HeadersFooters;

            foreach (HeaderFooter hf in hfs)
            {
                if (hf.HeaderFooterType == hfType)
                {
                    return hf;
                }
            }
            // No One Matched
            return null;
        }

        /// <summary>
        /// Runs the tag interpreter on the Word file, then passes the list and the path to
        /// DocumentAssemblyAsposeWordsFileTypeHandler.GetFormFields before returning that same
        /// list.
        /// </summary>
        private List<ITag> GetTags(IDocumentInfo documentInfo, string fileName)
        {
            TagDocumentInterpreterManager tagMgr = new TagDocumentInterpreterManager(
                new Dictionary<int, List<ITag>>(), documentInfo);
            List<ITag> tags = tagMgr.Interpret(fileName);
            DocumentAssemblyAsposeWordsFileTypeHandler.GetFormFields(tags, fileName);

            return tags;
        }

        /// <summary>
        /// Returns the path of the compiled document, or an empty string when preprocessing or
        /// compilation fails.
        /// </summary>
        private string CompileDocument(IDocumentInfo wordFile,
            List<ITag> tags)
        {
            string response = string.Empty;
            string filename = wordFile.Name;

            StandardTagDocumentPreprocessor pr = new StandardTagDocumentPreprocessor();
            // Preprocess can change filename through ref, so later steps use its value rather than
            // wordFile.Name; a false result logs the reason it returns.
            if (!pr.Preprocess(wordFile, ref filename, out response))
            {
                CMSLogger.Logger.Error(response);
                return string.Empty;
            }

            ICompilerState state = new CompilerState();

            try
            {
                ITagCompiler compiler = new CMS.Business.Tag.Language.Interpreters.TagDocumentCompiler();

                // A false result is turned into an exception, so both failure kinds end in the
                // same catch and return an empty string.
                if (!compiler.Compile(wordFile, tags, filename, ref state))
                {
                    CMSLogger.Logger.Error(string.Format("Compilation Failure for {0}.", filename));
                    throw new ApplicationException(
                        string.Format("It was not possible to perform text substitution for {0}.", filename));
                }
            }
            catch (Exception ex)
            {
                // A compile failure is logged and an empty path is returned, so the caller keeps
                // the header-substituted message.
                CMSLogger.Logger.Error(ex);
                return string.Empty;
            }

            return filename;
        }

        private string ExtractWordContent(string wordFile)
        {
            StringBuilder contentFromWord = new StringBuilder();

            try
            {
                Document doc = new Document(wordFile);
                DocumentBuilder builder = new DocumentBuilder(doc);

                //Extract the content From the Word Document
                List<Node> paras = (from Node parax in builder.Document.GetChildNodes(NodeType.Paragraph, true).ToArray() select parax).ToList();

                paras.ForEach(x =>
                {
                    (from Run runx in ((Paragraph)x).Runs.ToArray() select runx).ToList().ForEach(y => contentFromWord.Append(y.Text));
                    contentFromWord.Append(Environment.NewLine);
                });
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex.Message);
            }

            return contentFromWord.ToString();
        }

        /// <summary>
        /// Maps an extension, ignoring case, to load options, e.g. ".EML" to EmlLoadOptions; any
        /// unlisted extension keeps the MsgLoadOptions default.
        /// </summary>
        private Aspose.Email.LoadOptions GetMessageFormat(string extension)
        {
            Aspose.Email.LoadOptions format = new MsgLoadOptions();

            switch (extension.ToLower())
            {
                case ".eml":
                    format = new EmlLoadOptions();
                    break;
                case ".msg":
                    format = new MsgLoadOptions();
                    break;
                case ".mht":
                    format = new MhtmlLoadOptions();
                    break;
            }

            return format;
        }
        #endregion
        #endregion
    }
}
