using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.Reflection;
using System.IO;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Drawing;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Replacing;
using Aspose.Words.Drawing;

using CMS.Business.Archive;
using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.Booklet;
using CMS.Business.Exceptions;
using CMS.Business.Imaging;
using CMS.Business.PDF;
using CMS.Business.Tiff;
using CMS.Business.Word;
using CMS.Business.Tag.Language;


using CMS.Config;

using CMS.Utility.Aspose;


namespace CMS.Business.Brief
{
	/// <summary>
	/// This will build up the Brief output from the Brief configuration
	/// </summary>
	public class WordBundleBuilder : IBundleBuilder
	{
		private LastItemAdded lastItemAdded = LastItemAdded.HEADER;
		private bool firstDocument = false;
		private bool firstCatgegory = false;
		private Dictionary<string, string> replacements = new Dictionary<string, string>();
		// A dictionary that relates to a BookletContent and it's heading number
		private Dictionary<IBookletContent, string> bcToHeadingDict = new Dictionary<IBookletContent, string>();
		// A dictionary that relates a bookmark to it's page number.
		private Dictionary<IBookletContent, BriefBookmark> bookmarkToPageDict = new Dictionary<IBookletContent, BriefBookmark>();

        private string lastSectionNumber = string.Empty;
		private string introText = "Introduction";
		private string appendixText = "Appendix";

		//Hyperlink to internal document in TOC
		private static string hyperlinkText = null;
		private static string hyperlinkDest = null;
		private FindReplaceOptions findReplaceOptions = new FindReplaceOptions();

		/// <summary>
		/// Evaluator for replacing text with links to sections
		/// </summary>
		private class ReplaceWithLinkEvaluator : IReplacingCallback
		{
			private readonly FindReplaceOptions mOptions;

			public ReplaceWithLinkEvaluator(FindReplaceOptions findReplaceOptions)
			{
				mOptions = findReplaceOptions;
			}

			public Aspose.Words.Replacing.ReplaceAction Replacing(ReplacingArgs args)
			{
				DocumentBuilder builder = new DocumentBuilder((Document)args.MatchNode.Document);
				builder.MoveTo(args.MatchNode);
				// The link text and destination come from static fields shared by every builder
				// instance, so they must be set just before the replace that uses this callback
				// runs.
				builder.InsertHyperlink(WordBundleBuilder.hyperlinkText, WordBundleBuilder.hyperlinkDest, true);
				// The matched text is replaced with an empty string because the hyperlink inserted
				// at the match position replaces it in the document.
				args.Replacement = "";
				return ReplaceAction.Replace;
			}
		}

		/// <summary>
		/// Number of occurances of a bookmark in the document
		/// </summary>
		private int bookmarkCounter = 1;

		private DocumentBuilder builder = null;

		/// <summary>
		/// Constructor
		/// </summary>
		public WordBundleBuilder()
		{
			this.builder = new DocumentBuilder();
			this.builder.Document.FirstSection.PageSetup.SectionStart = SectionStart.Continuous;

			// Only the parameterless constructor wires up the link callback; a builder created
			// from an existing Document leaves findReplaceOptions without one.
			this.findReplaceOptions.ReplacingCallback = new ReplaceWithLinkEvaluator(this.findReplaceOptions);
		}

		public WordBundleBuilder(Document document)
		{
			this.builder = new DocumentBuilder(document);
			this.builder.Document.FirstSection.PageSetup.SectionStart = SectionStart.Continuous;
		}

		private Document Assemble(string location, IDocumentInfo documentInfo, List<ITag> tags)
		{
			Document BriefDocument = string.IsNullOrEmpty(location) ? new Document() : new Document(location);

			// With no tags, the source document is returned as loaded and no temporary copy is
			// made.
			if (tags.Count == 0)
				return BriefDocument;

			string fileLocation = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension((location)));

			// Copy temporarily
			FileSystemLayer.FileCopy(location, fileLocation);

			IDocumentAssemblyFileTypeHandlerDirect fileTypeHandler = null;

			DocumentType docType = DocumentHelper.GetDocumentType(FileSystemLayer.GetFileName(location));

			if (docType == DocumentType.WORD)
			{
				fileTypeHandler = new DocumentAssemblyAsposeWordsFileTypeHandler();
			}
			else if (docType == DocumentType.PDF)
			{
				fileTypeHandler = new DocumentAssemblyAsposePdfFileTypeHandler();
			}

			if(fileTypeHandler != null)
			{
				// Perform the assembly
				fileTypeHandler.DoTextSubstitution(ref fileLocation, documentInfo, tags);
			}

			BriefDocument = new Document(fileLocation);

			// Delete the temporary file
			FileSystemLayer.TryDeleteIfExists(fileLocation);

			return BriefDocument;
		}

		/// <summary>
		/// Instantiate the document builder with the template.
		/// </summary>
		public string Template
		{
			set
			{
				// If the TOC selected is 'Title' there is no need to set a base document
				// as the Table of Contents won't be a brief heading level TOC and will look wrong
				if (string.Compare(Config.TableOfContentsStyle, TableOfContentsNoneFormat.TITLE, true) == 0)
				{
					this.builder = new DocumentBuilder();
					//add styles
					if (!string.IsNullOrWhiteSpace(value) && CMS.Business.Doc.FileSystemLayer.FileExists(value))
					{
						this.builder.Document.CopyStylesFromTemplate(new Document(value));
					}
				}
				else if (!string.IsNullOrWhiteSpace(value) && CMS.Business.Doc.FileSystemLayer.FileExists(value))
				{
					this.builder = new DocumentBuilder(new Document(value));
				}

				if( Config.CoverPageTemplate != null )
				{
					string tempLocation = FileSystemLayer.GetTempFileName(FileSystemLayer.GetExtension(Config.CoverPageTemplate.Name));
					FileSystemLayer.FileCopy(AssembledDocumentFactory.DownloadDocument(Config.CoverPageTemplate), tempLocation);

					this.AddBriefDocument(this.Assemble(tempLocation, Config.CoverPageTemplate, Config.Tags));

					FileSystemLayer.TryDeleteIfExists(tempLocation);
				}

				// The first section is set to continuous after any base document swap, so it also
				// applies to a builder created from the template.
				this.builder.Document.FirstSection.PageSetup.SectionStart = SectionStart.Continuous;
			}
		}

		/// <summary>
		/// Configuration settings for the brief.
		/// </summary>
		public BookletConfig Config { get; set; }

		/// <summary>
		/// Errors out in the WordBundleBuilder
		/// </summary>
		public List<string> Errors
		{
			get { return this.errors; }
		}
		private List<string> errors = new List<string>();

		/// <summary>
		/// Contents of the booklet.
		/// </summary>
		public List<IBookletContent> BookletContents { get; set; }

		/// <summary>
		/// Method for creating a user notice that the document is of an unsupported type
		/// </summary>
		/// <param name="documentName"></param>
		private string AddUnsupportedDocumentWarning(string documentName)
		{
			StringBuilder noticeBuilder = new StringBuilder();
			noticeBuilder.Append("The file type of document '");
			noticeBuilder.Append(documentName);
			noticeBuilder.Append("' is currently not supported. ");
			noticeBuilder.Append("Contact technical support if it is essential ");
			noticeBuilder.Append("that you include this document.");
			string notice = noticeBuilder.ToString();
			this.builder.CurrentParagraph.ParagraphFormat.Style = this.builder.Document.Styles[StyleIdentifier.Normal];
			this.builder.Write(notice);
			this.builder.InsertParagraph();
			return notice;
		}

		/// <summary>
		/// Inserts the contents of the file into the brief.
		/// </summary>
		/// <param name="contentItem">ContentItem to convert</param>
		private void AddBriefTextDocument(string documentLocation)
		{
			var reader = File.OpenText(documentLocation);
			var line = reader.ReadToEnd();
			reader.Close();

			this.builder.InsertParagraph();
			this.builder.CurrentParagraph.ParagraphFormat.Style = this.builder.Document.Styles[StyleIdentifier.Normal];
			this.builder.Writeln(line);
		}

		/// <summary>
		/// Inserts the PDF document into the brief.
		/// </summary>
		/// <param name="contentItem">ContentItem to convert</param>
		private void AddBriefDocumentPDF(string documentLocation)
		{
			int id = -1;
			List<string> filenames = PDFImageParser.Instance.Parse(documentLocation, out id);
			// An id of -1 means the parser produced nothing to clean up, so the method returns
			// before the finally block that would call Clean.
			if (id == -1)
			{
				CMSLogger.Logger.Error("Failed to parse the PDF Image file " + documentLocation);
				return;
			}

			try
			{
				// Each rendered page after the first gets its own page break, so a multi-page PDF
				// occupies one Word page per source page.
				for (int i = 0; i < filenames.Count; i++)
				{
					if (i != 0)
						this.builder.InsertBreak(BreakType.PageBreak);

					AddBriefDocumentImage(CropImageForBrief(filenames[i]), i == 0, i == (filenames.Count - 1));
				}
			}
			finally
			{
				try
				{
					// Cleanup failures are ignored so that an error while removing rendered images
					// does not hide the pages already added.
					PDFImageParser.Instance.Clean(id);
				}
				catch (Exception ) { }
			}
		}

		private void AddBriefDocumentWord(string documentLocation)
		{
			if (string.IsNullOrEmpty(documentLocation) || !FileSystemLayer.FileExists(documentLocation))
				return;

			AddBriefDocument(new Document(documentLocation));
		}

		private void AddBriefDocument(Document document)
		{
			if (document == null)
				return;

			AsposeWordHelper.Instance.AppendDoc(builder.Document, document);
		}

		/// <summary>
		/// Inserts a TIFF document into the brief.
		/// </summary>
		/// <param name="contentItem">ContentItem to convert</param>
		private void AddBriefDocumentTiff(string documentLocation, string documentName)
		{
			// Int32.MinValue marks that Parse never returned an id, for instance because it threw,
			// and in that case Clean is not called.
			int TiffId = Int32.MinValue;
			try
			{
				ArrayList filenames = TiffImageParser.Instance.Parse(documentLocation, ref TiffId, documentName);
				if (TiffId == -1)
				{
					CMSLogger.Logger.Error("Failed to parse the Tiff Image file " + documentLocation);
					return;
				}

				AddBriefDocumentTiff(filenames);

			}
			finally
			{
				if( TiffId != Int32.MinValue )
				{
					// in case of throw exception, we won't have an ID reference
					TiffImageParser.Instance.Clean(TiffId);
				}
			}
		}

		private void AddBriefDocumentTiff(ArrayList filenames)
		{
			for (int i = 0; i < filenames.Count; i++)
			{
				if (i != 0)
					this.builder.InsertBreak(BreakType.PageBreak);

				AddBriefDocumentImage(CropImageForBrief((string) filenames[i]), i == 0, i == (filenames.Count-1));
			}
		}

		/// <summary>
		/// Will crop an image if required
		/// </summary>
		/// <param name="originalFilename">Name of the image to crop</param>
		/// <returns>A new filename with the cropped image</returns>
		private string CropImageForBrief(string originalFilename)
		{
			BriefCropConfiguration briefCropConfiguration = 
				new BriefCropConfiguration(
					CMSConfigurationSettings.AppSettings["cms.booklet.crop"]);

			// If we don't need to do any cropping just return the original file name
			if (!briefCropConfiguration.Crop)
				return originalFilename;

			Bitmap bitmap = new Bitmap(originalFilename);
			

			// Determine how much the crop is for each desired side
			int CropX1 = Convert.ToInt32(bitmap.Width * briefCropConfiguration.Left);
			int CropY1 = Convert.ToInt32(bitmap.Height * briefCropConfiguration.Top);

			int CropX2 = Convert.ToInt32(bitmap.Width * briefCropConfiguration.Right);
			int CropY2 = Convert.ToInt32(bitmap.Height * briefCropConfiguration.Bottom);

			int CropHeight = bitmap.Height - (CropY1 + CropY2);
			int CropWidth = bitmap.Width - (CropX1 + CropX2);

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug(string.Format("Brief Creation: Width {0}, Height {1}", bitmap.Width, bitmap.Height));
				CMSLogger.Logger.Debug(string.Format("Brief Creation: CropX1 {0}, CropY1 {1}", CropX1, CropY1));
				CMSLogger.Logger.Debug(string.Format("Brief Creation: CropX2 {0}, CropY2 {1}", CropX2, CropY2));
				CMSLogger.Logger.Debug(string.Format("Brief Creation: CropHeight {0}, CropWidth {1}", CropHeight, CropWidth));
			}

			Rectangle imageSection = new Rectangle(CropX1, CropY1, CropWidth, CropHeight);

			Bitmap imageCropped = BitmapManipulator.CropBitmap(bitmap, imageSection);

			StringBuilder newName = new StringBuilder(); 
			newName.Append(originalFilename);
			FileInfo info = new FileInfo(originalFilename);
			ImageFormat format = ImageFormat.Bmp;
			// JPEG sources stay JPEG after cropping; every other format is written as BMP, so
			// "page.png" becomes "page.png.crop.bmp".
			if( info != null && string.Compare(".jpg", info.Extension, true) == 0 )
			{
				newName.Append(".crop.jpg");
				format = ImageFormat.Jpeg;
			}
			else 
				newName.Append(".crop.bmp");

			string newFilename = newName.ToString();
			imageCropped.Save(newFilename, format);

			imageCropped.Dispose();
			bitmap.Dispose();

			return newFilename;
		}

		/// <summary>
		/// Inserts an random image into the brief.
		/// </summary>
		/// <param name="contentItem">ContentItem to convert</param>
		private void AddBriefDocumentImage(string filename, bool firstFrameOfImage, bool lastFrameOfImage)
		{
			Image image = Image.FromFile(filename);

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: About to add image to Brief - " + filename);
			}

			try
			{
				//Add the image to the end of the document, ensure that we have some basic formatting to do with the image. This means that we want to scale the image correctly
				//and center the image in the middle of the page
				AsposeWordHelper.Instance.SetNormalStyle(this.builder);
				Shape shape = this.builder.InsertImage(image);

				shape.WrapType = WrapType.None;
				shape.WrapSide = WrapSide.Both;
				shape.BehindText = false;

				shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
				shape.RelativeVerticalPosition = RelativeVerticalPosition.Page;

				// The image is stretched to the full page width and to the page height minus twice
				// the footer distance, then centred; on an A4 portrait page of 595 by 842 points
				// with a 36-point footer distance the shape is 595 by 770 points, with Top at 36.
				shape.Width = builder.PageSetup.PageWidth;
				shape.Height = builder.PageSetup.PageHeight - (builder.PageSetup.FooterDistance * 2);

				shape.Left = (builder.PageSetup.PageWidth - shape.Width) / 2;
				shape.Top = (builder.PageSetup.PageHeight - shape.Height) / 2;

				shape.HorizontalAlignment = HorizontalAlignment.Center;
				shape.VerticalAlignment = VerticalAlignment.Top;

				this.builder.Writeln();
			}
			finally
			{
				image.Dispose();
			}
		}

		/// <summary>
		/// Get the dictionary of document name prefixes and friendly names from the database
		/// </summary>
		/// <returns></returns>
		private ArrayList GetDocumentPrefixList()
		{
			DocumentPrefixMgmtSession documentPrefixSession;

			try
			{
				// Get access to the Document Prefix Management Session
				documentPrefixSession = (DocumentPrefixMgmtSession)SessionResolver.Resolve(typeof(DocumentPrefixMgmtSession), "DocumentPrefixMgmtSession");

				return IteratorUtil.GetAllAndRelease(documentPrefixSession.GetAllDocumentPrefixes());
			}
			catch (Exception)
			{
				return new ArrayList();
			}
		}
		
		/// <summary>
		/// Object containing the replacements
		/// </summary>
		public Dictionary<string, string> Replacements
		{
			get
			{
				return this.replacements;
			}
			set
			{
				this.replacements = value;
			}
		}

		private void SaveBriefDocument(string fileName)
		{
			// Tags are replaced before fields are updated, so text substituted into the document
			// is present when the TOC and other fields are rebuilt.
			AsposeWordHelper.Instance.ReplaceTags(this.builder.Document, this.replacements);

			if (CMSConfigurationSettings.GetConfigBoolean("cms.brief.updatewordfields", true))
			{
				// Catch exception and attempt to update as many fields as possible even if, for example, Chart fields brake
				try
				{
					// A field that throws, such as a chart field, must not stop the save, so the
					// exception is swallowed and the document is saved with whatever fields were
					// updated.
					AsposeWordHelper.Instance.UpdateFields(this.builder.Document);
				}
				catch (Exception)
				{
				}

			}

			// The layout is refreshed just before saving so page numbers and TOC entries match the
			// final pagination.
			this.builder.Document.UpdatePageLayout();
			this.builder.Document.Save(fileName);
		}

		/// <summary>
		/// Saves the document. Can throw CMSException if the brief didnt finish in time
		/// </summary>
		/// <param name="fileName"></param>
		public void Save(string fileName)
		{
			// Performing Task processing and handling/interruption
			CancellationTokenSource cts = new CancellationTokenSource();
			CancellationToken token = cts.Token;

			// Force timeout for Task after 30 Min
			int defaultMilliSeconds = CMSConfigurationSettings.GetConfigInt("cms.brief.save.timeout", 1800000);
			// The save runs on a worker task so the caller can stop waiting after the configured
			// time, which defaults to 1,800,000 ms, or 30 minutes. A timeout raises CMSException,
			// but the task itself keeps running.
			System.Threading.Tasks.Task t = System.Threading.Tasks.Task.Factory.StartNew(() => this.SaveBriefDocument(fileName), token);
			if (!t.Wait(defaultMilliSeconds, token))
			{
				// This execption will be logged if the handling is at a higher level
				throw new CMSException(String.Format("The brief {0} timed out before it could be saved", this.Config.BookletID));
			}
		}

		/// <summary>
		/// Adds the section page
		/// </summary>
		/// <param name="categoryName"></param>
		/// <param name="documentLocation"></param>
		/// <param name="c"></param>
		public void AddSection(IBookletContent sectionContent, string documentLocation, string sectionNumber)
		{
			if(!string.IsNullOrEmpty(sectionNumber))
				bcToHeadingDict[sectionContent] = sectionNumber;
			
			lastSectionNumber = sectionNumber;

			// Sections after a document start on a new page; a section that follows another header
			// does not get an extra blank page.
			if (!firstCatgegory && !(this.lastItemAdded == LastItemAdded.HEADER))
				this.builder.InsertBreak(BreakType.PageBreak);

			// The continuous section break gives each category its own Word section without
			// forcing another page, since page starts are controlled by the explicit page breaks.
			this.builder.InsertBreak(BreakType.SectionBreakContinuous);

			//add hidden heading book section
			if (string.Compare(Config.TableOfContentsStyle, TableOfContentsNoneFormat.TITLE, true) != 0)
			{
				this.AddCategoryHeader(sectionContent.Name, sectionContent.Level);
			}

			builder.Document.UpdatePageLayout();

			// The page number is read straight after UpdatePageLayout so it reflects the page the
			// section heading actually landed on; reading it before the layout update could give
			// the count from before the breaks were inserted.
			bookmarkToPageDict[sectionContent] = new BriefBookmark(builder.Document.PageCount, this.bookmarkCounter + "." + sectionContent.Name);

			this.firstCatgegory = false;
			this.lastItemAdded = LastItemAdded.HEADER;

			// Bookmark names are prefixed with the running counter, for example "3.Evidence", so
			// two sections or documents with the same name still get distinct bookmarks; the name
			// stored in bookmarkToPageDict above must match this one exactly.
			this.builder.StartBookmark(this.bookmarkCounter + "." + sectionContent.Name);
			this.builder.Write(string.Empty);
			this.builder.EndBookmark(this.bookmarkCounter + "." + sectionContent.Name);

			this.bookmarkCounter++;

			//add document to section page
			if (string.IsNullOrEmpty(documentLocation) || !FileSystemLayer.FileExists(documentLocation))
				return;

			string tempPath = FileSystemLayer.GetTempFileName(".doc");
			
			try
			{
				// Only Word section pages are supported; for any other type the method returns
				// here and the finally block still removes the temporary file.
				if (DocumentHelper.GetDocumentType(documentLocation) != DocumentType.WORD)
					return;
				
				//add section title text to section page
				Dictionary<string, string> tagReplacements = new Dictionary<string, string>();

				// Remove any semi colon delimiters that have ended up in the section name
				// and replace them with a carriage return.
				string strippedSectionName = sectionContent.Name.Replace(';', '\r');
				tagReplacements["HeadingTitle"] = strippedSectionName;
				tagReplacements["HeadingName"] = strippedSectionName;
				tagReplacements["SecTitle"] = strippedSectionName;
				tagReplacements["HeadingNumber"] = sectionNumber;
				tagReplacements["SecNumber"] = sectionNumber;

				Document document = new Document(documentLocation);
				AsposeWordHelper.Instance.ReplaceTags(document, tagReplacements);

				// The temporary file is deleted first so Save can write a fresh file at the same
				// path; if the delete reports failure the section page is skipped, though the page
				// break below is still added.
				if (FileSystemLayer.TryDeleteIfExists(tempPath))
				{
					document.Save(tempPath);
					CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempPath + "'");

					AddBriefDocumentWord(tempPath);
				}

				//add page break
				this.builder.MoveToDocumentEnd();
				this.builder.InsertBreak(BreakType.PageBreak);
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error("Failed to add element to PDF", e);
			} 
			finally
			{
				FileSystemLayer.TryDeleteIfExists(tempPath);
			}
		}

		/// <summary>
		/// Adds the document
		/// </summary>
		/// <param name="categoryName"></param>
		/// <param name="docInfo"></param>
		/// <param name="documentId"></param>
		public void AddDocument(IBookletContent sectionContent, IDocumentInfo docInfo, string documentLocation)
		{
			// A page break is only inserted when the previous item was a document, so a document
			// placed straight after a section header shares the header's page.
			if (!this.firstDocument && !(this.lastItemAdded == LastItemAdded.HEADER))
				this.InsertBreak(DocBreakType.Page);

			this.builder.MoveToDocumentEnd();
			builder.Document.UpdatePageLayout();

			// Spaces become underscores in the bookmark name, so "Witness Statement" is bookmarked
			// as, for example, "4.Witness_Statement"; the same string is used for the dictionary
			// entry and the bookmark itself.
			string sectionLink = sectionContent.Name.Replace(" ", "_");
			// The page entry is recorded even when the file is missing and the method returns
			// below, but the counter only advances once a bookmark is actually written.
			bookmarkToPageDict[sectionContent] = new BriefBookmark(builder.Document.PageCount, this.bookmarkCounter + "." + sectionLink);

			//add hidden heading book doc
			if(string.Compare(Config.TableOfContentsStyle, TableOfContentsNoneFormat.TITLE, true) != 0)
			{
				this.AddHeader(docInfo, sectionContent.Level, sectionContent.Name);
			}

			//add document
			if (!FileSystemLayer.FileExists(documentLocation))
				return;

			this.builder.StartBookmark(this.bookmarkCounter + "." + sectionLink);
			this.builder.Write(string.Empty);
			this.builder.EndBookmark(this.bookmarkCounter + "." + sectionLink);

			this.bookmarkCounter++;

			try
			{
				this.AddDocument(documentLocation, Path.GetFileName(documentLocation));
			}
			catch (CMSException)
			{
			}

			this.builder.MoveToDocumentEnd();
			this.builder.InsertBreak(BreakType.LineBreak);

			this.firstDocument = false;
			this.lastItemAdded = LastItemAdded.DOCUMENT;
		}

		/// <summary>
		/// Format the Brief Document
		/// </summary>
		/// <param name="briefInfo"></param>
		/// <param name="replacements"></param>
		public void FormatBriefDocument(IBooklet briefInfo, Hashtable replacements)
		{
			// These entries are added to the caller's Hashtable, so Add throws if the same table
			// already holds any of these keys, for example when the method is called twice with
			// one table.
			replacements.Add(@"<BriefTitle>", briefInfo.Name);

			replacements.Add(@"^n", @"^m");
			replacements.Add(@"^b", @"^m");

			AsposeWordHelper.Instance.ReplaceTags(this.builder.Document, replacements);
		}

		/// <summary>
		/// Add the Appendix
		/// </summary>
		public void AddAppendix()
		{
			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding an Appendix");
			}

			// Add appendix text
			this.builder.InsertBreak(BreakType.PageBreak);
			this.builder.InsertParagraph();
			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();

			// Format the header text first
			Aspose.Words.Style headerstyle = AsposeWordHelper.Instance.GetOrCreateListStyle(
				this.builder.Document, BriefStyles.STYLE_BRIEF_HEADING_LVL_1);

			builder.CurrentParagraph.ParagraphFormat.Style = headerstyle;
			this.builder.Writeln("Appendix");

			this.builder.InsertParagraph();
			this.builder.CurrentParagraph.ParagraphFormat.Style = this.builder.Document.Styles[StyleIdentifier.Normal];
		}

		/// <summary>
		/// Inserts a paragraph in the end of the current section.
		/// </summary>
		public void InsertParagraph()
		{
			this.builder.InsertParagraph();
		}

		/// <summary>
		/// Move the cursor back to the end of the document.
		/// </summary>
		public void MoveToDocumentEnd()
		{
			this.builder.MoveToDocumentEnd();
		}

		/// <summary>
		/// Adds a document into the brief.
		/// </summary>
		/// <param name="filename"></param>
		public void AddDocument(string documentLocation, string documentName)
		{
			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding the Document " + documentLocation);
			}

			// The layout is brought up to date before and after each append so page counts read
			// afterwards for bookmarks match the content.
			builder.Document.UpdatePageLayout();

			string tempWordLocation = string.Empty;

			try
			{
				switch (DocumentHelper.GetDocumentType(documentName))
				{
					case DocumentType.WORD:
						this.AddBriefDocumentWord(documentLocation);
						break;

					case DocumentType.TIFF:
						this.AddBriefDocumentTiff(documentLocation, documentName);
						break;

					case DocumentType.PDF:
						this.AddBriefDocumentPDF(documentLocation);
						break;

					case DocumentType.IMAGE:
						this.AddBriefDocumentImage(documentLocation, true, true);
						break;

					case DocumentType.TXT:
						this.AddBriefTextDocument(documentLocation);
						break;

					case DocumentType.EMAIL:
						tempWordLocation = DocumentConvert.EmailToWord(documentLocation);
						if (string.IsNullOrEmpty(tempWordLocation))
						{
							throw new CMSException(this.AddUnsupportedDocumentWarning(documentName));
						}
						this.AddBriefDocumentWord(tempWordLocation);
						break;

					case DocumentType.EXCEL:
						// Instead of trying to add the actual xls to the brief we generate a temporary PDF file from it
						tempWordLocation = FileSystemLayer.GetTempFileName(Path.GetFileNameWithoutExtension(documentName), ".pdf");
                        bool success = AsposePdfHelper.Instance.GeneratePDFFromFile(documentLocation, tempWordLocation);
						CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempWordLocation + "'");
						AddBriefDocumentPDF( tempWordLocation );
						break;

					case DocumentType.WPD:
						// If WordPerfect conversion is disabled or fails, an empty path is passed
						// on to the PDF step.
						this.AddBriefDocumentPDF(this.ConvertWordPerfect2Pdf(documentLocation));
						break;

					case DocumentType.UNKNOWN:
						CMSLogger.Logger.Warn("Brief Creation: The document " + documentLocation + " is not a supported type in the Brief");
						throw new CMSException(this.AddUnsupportedDocumentWarning(documentName));

					default:
						CMSLogger.Logger.Warn("Brief Creation: The document " + documentLocation + " is not a supported type in the Brief");
						throw new CMSException(this.AddUnsupportedDocumentWarning(documentName));
				}
			}
			catch (UnsupportedFileFormatException e)
			{
				CMSLogger.Logger.Error("Error adding document: " + documentName, e);
			} 
			finally 
			{
				builder.Document.UpdatePageLayout();
				FileSystemLayer.DeleteIfExists(tempWordLocation);
			}
		}

		public DocumentBuilder InternalBuilder
		{
			get { return builder; }
		}

		private string ConvertWordPerfect2Pdf(string filename)
		{
			try
			{
				bool wordperfectEnabled = CMSConfigurationSettings.GetConfigBoolean("cms.brief.wordperfect.enabled", false);
				if (!wordperfectEnabled)
				{
					return string.Empty;
				}

				string wordperfectExe = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.exe", @"C:\Program Files (x86)\OpenOffice.org 3\program\python");
				string wordperfectScript = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.script", @"""C:\Program Files (x86)\OpenOffice.org 3\program\DocumentConverter.py""");

				string tempFile = FileSystemLayer.GetTempFileName(".pdf");
				
				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug("Using command to convert Wordperfect .wpd to .pdf...");
					CMSLogger.Logger.DebugFormat("{0} {1} {2} {3}", wordperfectExe, wordperfectScript, filename, tempFile);
				}

				System.Diagnostics.Process proc = new System.Diagnostics.Process();
				proc.StartInfo.FileName = wordperfectExe;
				proc.StartInfo.UseShellExecute = false;
				proc.StartInfo.CreateNoWindow = true;
				// Each argument is wrapped in quotes so paths containing spaces are passed as
				// single arguments.
				proc.StartInfo.Arguments = " \"" + wordperfectScript.Trim('"') + "\" \"" + filename + "\" \"" + tempFile + "\"";
				proc.Start();
				// The converter is given one minute, and the path of the temporary PDF is returned
				// even when the process has not finished or did not produce a file.
				proc.WaitForExit(1 * 60 * 1000);

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(string.Format("Wordperfect command exit code... {0}", proc.ExitCode));
				}

                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
    
				return tempFile;
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
				return string.Empty;
			}
		}

		/// <summary>
		/// Add a missing document warning.
		/// </summary>
		/// <param name="documentLocation"></param>
		public void AddMissingDocumentWarning(IDocumentInfo documentInfo, string documentLocation)
		{
			if (CMSLogger.Logger.IsWarnEnabled)
			{
				CMSLogger.Logger.Warn(string.Format("Brief Creation: The document {0}:{1} does not exist", documentInfo.ID, documentLocation));
			}

			StringBuilder noticeBuilder = new StringBuilder();
			noticeBuilder.Append("The file for the document '");
			noticeBuilder.Append(documentInfo.Name);
			noticeBuilder.Append("' could not be found in the archive. ");
			noticeBuilder.Append("Contact technical support if it is essential ");
			noticeBuilder.Append("that you include this document in the Brief.");

			builder.CurrentParagraph.ParagraphFormat.Style = builder.Document.Styles[StyleIdentifier.Normal];
			builder.Write(noticeBuilder.ToString());
			builder.InsertParagraph();
		}

		/// <summary>
		/// Add the document header
		/// </summary>
		/// <param name="documentInfo"></param>
		public void AddHeader(IDocumentInfo documentInfo, int level, string documentName)
		{
			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding the Document Header " + documentInfo.Name);
			}

			ArrayList prefixList = this.GetDocumentPrefixList();
			
		    string docHeading = documentName;

			foreach (DocumentPrefixInfo prefixInfo in prefixList)
			{
				//no prefix is set in system, so dont try to parse documents
				if (prefixInfo.Name.Length == 0)
				{
					continue;
				}

				string formatedPrefixString = prefixInfo.Name + " - ";

				// Only the first prefix matching "Name - " at the start of the heading is expanded
				// to its description, and Replace then swaps every occurrence of the prefix name
				// in the heading.
				if (docHeading.StartsWith(formatedPrefixString))
				{
					docHeading = docHeading.Replace(prefixInfo.Name, prefixInfo.Description);
					break;
				}
			}

			string headingLevelStyle = string.Empty;

			switch (level)
			{
				case 1:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_1;

					break;
				case 2:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_2;

					break;
				case 3:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;

					break;
				// Levels outside 1 to 3 use the level 3 hidden heading style.
				default:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;

					break;
			}

			// Start a new section
			this.builder.InsertBreak(BreakType.SectionBreakContinuous);

			// Format the header text first
			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();

			// The section break and formatting reset always happen, but the hidden heading, and so
			// the TOC or bookmark entry, is only written when documents are set to show in
			// bookmarks.
			if (this.Config.ShowDocumentsInBookMark)
			{
				// Format the header text first
				Aspose.Words.Style style = AsposeWordHelper.Instance.GetOrCreateListStyle(
					this.builder.Document, headingLevelStyle);
				
				builder.CurrentParagraph.ParagraphFormat.Style = style;
				this.builder.Writeln(docHeading);
			}

			// Reset the order here
			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();
		}

		/// <summary>
		/// Add the category header
		/// </summary>
		/// <param name="category"></param>
		public void AddCategoryHeader(string category, int level)
		{
			string headingLevelStyle = string.Empty;

			switch (level)
			{
				case 1:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_1;

					break;
				case 2:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_2;

					break;
				case 3:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;

					break;
				default:
					headingLevelStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;

					break;
			}
			

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding the category header " + category);
			}

			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();

			// Format the header text first
			Aspose.Words.Style style = AsposeWordHelper.Instance.GetOrCreateListStyle(
				this.builder.Document, headingLevelStyle);

			builder.CurrentParagraph.ParagraphFormat.Style = style;
			this.builder.Writeln(category);

			// Reset the order here
			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();
		}
		
		/// <summary>
		/// Insert a break into the current documentBuilders position.
		/// </summary>
		/// <param name="breakType"></param>
		public void InsertBreak(DocBreakType breakType)
		{
			switch (breakType)
			{
				case DocBreakType.Line:
					this.builder.InsertBreak(BreakType.LineBreak);

					break;
				case DocBreakType.Page:
					this.builder.InsertBreak(BreakType.PageBreak);

					break;
				case DocBreakType.SectionContinuous:
					this.builder.InsertBreak(BreakType.SectionBreakContinuous);

					break;
			}
		}

		/// <summary>
		/// Add a header for the Introduction section for Brief
		/// </summary>
		public void AddIntroduction()
		{
			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding Introduction page");
			}

			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();

			// Format the header text first
			Aspose.Words.Style headerstyle = AsposeWordHelper.Instance.GetOrCreateListStyle(
				this.builder.Document, BriefStyles.STYLE_BRIEF_HEADING_LVL_1);

			builder.CurrentParagraph.ParagraphFormat.Style = headerstyle;
			this.builder.Writeln("Introduction");

			// Reset the order here
			this.builder.ParagraphFormat.ClearFormatting();
			this.builder.Font.ClearFormatting();

			// add a page break after the Introduction
			this.builder.InsertBreak(BreakType.PageBreak);
		}

		/// <summary>
		///  Add the Brief header to the Document, which includes a table of contents ...
		/// </summary>
		/// <param name="briefInfo"></param>
		/// <param name="coverTemplate"></param>
		/// <param name="createTOC"></param>
		public void AddHeader(IBooklet briefInfo, string coverTemplate, bool createTOC)
		{
			// If cover template added insert a page break afterwards so 
			// this wont clash with the toc.
			if (!string.IsNullOrWhiteSpace(coverTemplate))
			{
				this.builder.MoveToDocumentEnd();
				this.builder.InsertBreak(BreakType.PageBreak);
				this.builder.MoveToDocumentEnd();
			}

			// The TOC is inserted unless the style is the template title format with hyperlinks
			// turned on; in that case the contents come from the template rather than from this
			// field.
			if (createTOC && (string.Compare(Config.TableOfContentsStyle, TableOfContentsTemplateFormat.TITLE, true) != 0 || !Config.HyperlinksInTOC))
			{
				// Add the Table of contents
				builder.ParagraphFormat.ClearFormatting();
				builder.Font.ClearFormatting();

				Aspose.Words.Style headerstyle = AsposeWordHelper.Instance.GetOrCreateListStyle(
					this.builder.Document, BriefStyles.STYLE_BRIEF_TOC);
				// The TOC title style is based on Word's built-in Header style.
				headerstyle.BaseStyleName = this.builder.Document.Styles[StyleIdentifier.Header].Name;
				builder.CurrentParagraph.ParagraphFormat.Style = headerstyle;
				builder.CurrentParagraph.ParagraphFormat.Alignment = Aspose.Words.ParagraphAlignment.Center;
				builder.Writeln("Table of Contents");
				builder.CurrentParagraph.ParagraphFormat.Alignment = Aspose.Words.ParagraphAlignment.Left;

				// The \t switch maps each custom heading style to a TOC level, so hidden and
				// visible brief and document headings at levels 1 to 5 all feed the contents; \h
				// makes entries hyperlinks and \z hides page numbers in web layout. A style
				// renamed elsewhere must be renamed here too, or its headings drop out of the TOC.
				string tocParams = @"\h \z \t ""HiddenDocHeadingLevel1,1,HiddenBriefHeadingLevel1,1,DocHeadingLevel1,1,BriefHeadingLevel1,1,HiddenDocHeadingLevel2,2,HiddenBriefHeadingLevel2,2,DocHeadingLevel2,2,BriefHeadingLevel2,2,HiddenDocHeadingLevel3,3,HiddenBriefHeadingLevel3,3,DocHeadingLevel3,3,BriefHeadingLevel3,3,HiddenDocHeadingLevel4,4,HiddenBriefHeadingLevel4,4,DocHeadingLevel4,4,BriefHeadingLevel4,4,HiddenDocHeadingLevel5,5,HiddenBriefHeadingLevel5,5,DocHeadingLevel5,5,BriefHeadingLevel5,5""";

				if (CMSConfigurationSettings.GetConfigBoolean("cms.brief.headings.standard", false)) 
				{
					// With the standard-headings setting on, \o adds Word's built-in heading
					// outline levels to the custom style mapping, giving a switch string that
					// begins "\o \h \z \t ...".
					tocParams = string.Format("\\o {0}", tocParams);
				}

				this.builder.InsertTableOfContents(tocParams);

                this.builder.InsertBreak(BreakType.PageBreak);
			}
		}
	}
}
