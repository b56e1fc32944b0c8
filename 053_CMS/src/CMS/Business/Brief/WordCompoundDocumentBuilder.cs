/*
 * Assembles one Word document from a series of sections and archived documents, using an
 * Aspose.Words DocumentBuilder that every method writes through. Each file is added according to
 * its type. Word files are appended directly. PDF, TIFF, XPS and WordPerfect files become one page
 * image each, and text, images and converted e-mails are inserted inline. As each section or
 * document is added, the page it starts on and a numbered bookmark are recorded in
 * _bookmarkToPageDict. At save time these feed either a Word TOC field or, for the "Template"
 * style, a contents table built from a template table, whose page numbers become hyperlinks to
 * those bookmarks. The builder cursor and _lastItemAdded are shared between calls, so items must
 * be added in reading order and Save called last.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Drawing;
using System.Net.Mail;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Linq;
using Aspose.Words;
using Aspose.Words.Drawing;
using Aspose.Words.Fields;
using Aspose.Words.Replacing;
using Aspose.Words.Tables;

using CMS.Business;
using CMS.Business.Util;
using CMS.Business.Doc.Booklet;
using CMS.Business.Util.Node;
using CMS.Config;
using CMS.Business.Archive;
using CMS.Business.Barcode;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Doc.Correction;
using CMS.Business.Exceptions;
using CMS.Business.Imaging;
using CMS.Business.Holding.Export;
using CMS.Business.Load;
using CMS.Business.PDF;
using CMS.Business.Server.Batching;
using CMS.Business.Tiff;
using CMS.Business.Util.SystemSetting;
using CMS.Business.Word;
using CMS.Business.activity;
using CMS.SharedLibrary.Business;
using CMS.SharedLibrary.Server;
using CMS.Ui.Util;
using CMS.Utility.Aspose;


namespace CMS.Business.Brief
{
	public class WordCompoundDocumentBuilder : ICompoundDocumentBuilder
	{
		/// <summary>
		/// Read by ReplaceWithLinkEvaluator during a Replace call, so they must be set immediately
		/// before each Replace that uses findReplaceOptions.
		/// </summary>
		private static string hyperlinkText;
		private static string hyperlinkDest;
		/// <summary>
		/// Starts as SECTIONHEADER, so the first item added never gets a leading page break, and a
		/// document that directly follows a section header shares its page.
		/// </summary>
		private LastItemAdded _lastItemAdded = LastItemAdded.SECTIONHEADER;
		private bool _firstDocument = false;
		private bool _firstCatgegory = false;
		/// <summary>
		/// Tag-to-value pairs applied to the whole document just before it is saved, on both save
		/// paths.
		/// </summary>
		private Dictionary<string, string> _replacements = new Dictionary<string, string>();
		/// <summary>
		/// Holds only sections added with a non-empty number; its count sets the appendix number in
		/// CreateTableOfContents.
		/// </summary>
		private Dictionary<IBookletContent, string> _bcToHeadingDict = new Dictionary<IBookletContent, string>();
		/// <summary>
		/// For each added section or document, the page count at the moment it was added and its
		/// bookmark name "&lt;counter&gt;.&lt;name&gt;"; CreateTableOfContents walks the keys as
		/// the reading order of the brief.
		/// </summary>
		private Dictionary<IBookletContent, BriefBookmark> _bookmarkToPageDict = new Dictionary<IBookletContent, BriefBookmark>();
		private string _lastSectionNumber = string.Empty;
		private string _introText = "Introduction";
		private string _appendixText = "Appendix";
		/// <summary>
		/// Shared with the ReplaceWithLinkEvaluator set in the constructors, so any Replace that
		/// passes these options turns the match into a hyperlink.
		/// </summary>
		private readonly FindReplaceOptions findReplaceOptions = new FindReplaceOptions();
		/// <summary>
		/// Prefixes bookmark names so two items with the same name still get distinct bookmarks,
		/// for example "3.Letter" and "4.Letter".
		/// </summary>
		private int bookmarkCounter = 1;

		private DocumentBuilder _builder = null;
		private List<string> _errors = new List<string>();

		/// <summary>
		/// Starts from an empty document whose first section starts continuously, so the first
		/// content does not begin with a page break.
		/// </summary>
		public WordCompoundDocumentBuilder()
		{
			_builder = new DocumentBuilder();
			_builder.Document.FirstSection.PageSetup.SectionStart = Aspose.Words.SectionStart.Continuous;
			// Both constructors wire the link callback, so templated page numbers get a
			// hyperlink evaluator.
			findReplaceOptions.ReplacingCallback = new ReplaceWithLinkEvaluator(findReplaceOptions);
		}

		/// <summary>
		/// Builds onto a caller's document instead of a blank one; the section start and link
		/// callback are set up as in the parameterless constructor.
		/// </summary>
		public WordCompoundDocumentBuilder(Document document)
		{
			_builder = new DocumentBuilder(document);
			_builder.Document.FirstSection.PageSetup.SectionStart = Aspose.Words.SectionStart.Continuous;
			findReplaceOptions.ReplacingCallback = new ReplaceWithLinkEvaluator(findReplaceOptions);
		}

		/// <summary>
		/// Setting this replaces the builder, discarding anything already written; a missing or
		/// empty path falls back to a blank document.
		/// </summary>
		public string Template
		{
			set
			{
				if (!string.IsNullOrEmpty(value) && FileSystemLayer.FileExists(value))
				{
					_builder = new DocumentBuilder(new Document(value));
				}
				else
				{
					_builder = new DocumentBuilder();
				}
				_builder.Document.FirstSection.PageSetup.SectionStart = Aspose.Words.SectionStart.Continuous;
			}
		}

		/// <summary>
		/// Writes the notice into the brief in Normal style and returns the same text, so callers
		/// can throw it as a CMSException while the reader still sees the notice in place of the
		/// document.
		/// </summary>
		private string AddUnsupportedDocumentWarning(string documentName)
		{
			StringBuilder message = new StringBuilder();
			message.Append("The file type of document '");
			message.Append(documentName);
			message.Append("' is currently not supported. ");
			message.Append("Contact technical support if it is essential ");
			message.Append("that you include this document.");
			string paragraph = message.ToString();

			_builder.CurrentParagraph.ParagraphFormat.Style = _builder.Document.Styles[StyleIdentifier.Normal];
			_builder.Write(paragraph);
			_builder.InsertParagraph();
			return paragraph;
		}

		/// <summary>
		/// The whole file is read into memory and written as one Normal paragraph after a fresh
		/// paragraph break.
		/// </summary>
		private void AddBriefTextDocument(string documentLocation)
		{
			StreamReader reader = File.OpenText(documentLocation);
			string fileContent = reader.ReadToEnd();
			reader.Close();

			_builder.InsertParagraph();
			_builder.CurrentParagraph.ParagraphFormat.Style = _builder.Document.Styles[StyleIdentifier.Normal];
			_builder.Writeln(fileContent);
		}

		/// <summary>
		/// The parser renders the PDF to image files and hands back a handle for cleaning them up;
		/// a handle of -1 means parsing failed, and then nothing is added.
		/// </summary>
		private void AddBriefDocumentPDF(string documentLocation)
		{
			int imageHandle = -1;
			List<string> filenames = PDFImageParser.Instance.Parse(documentLocation, out imageHandle);
			if (imageHandle == -1)
			{
				CMSLogger.Logger.Error("Failed to parse the PDF Image file " + documentLocation);
				return;
			}

			try
			{
				for (int i = 0; i < filenames.Count; i++)
				{
					if (i != 0)
					{
						// Every page after the first starts on a new page, so each rendered PDF
						// page fills its own page.
						_builder.InsertBreak(BreakType.PageBreak);
					}
					AddBriefDocumentImage(CropImageForBrief(filenames[i]), i == 0, i == (filenames.Count - 1));
				}
			}
			finally
			{
				// Cleanup errors are swallowed so they cannot hide an exception thrown while the
				// pages were being added.
				try
				{
					PDFImageParser.Instance.Clean(imageHandle);
				}
				catch (Exception)
				{
				}
			}
		}

		private void AddBriefDocumentWord(string documentLocation)
		{
			Document doc = new Document(documentLocation);
			AsposeWordHelper.Instance.AppendDoc(_builder.Document, doc);
		}

		/// <summary>
		/// Int32.MinValue marks that Parse never set the handle (it threw first), so Clean is only
		/// called once a handle has been returned.
		/// </summary>
		private void AddBriefDocumentTiff(string documentLocation, string documentName)
		{
			int imageHandle = Int32.MinValue;
			try
			{
				ArrayList filenames = TiffImageParser.Instance.Parse(documentLocation, out imageHandle, documentName);
				if (imageHandle == -1)
				{
					CMSLogger.Logger.Error("Failed to parse the Tiff Image file " + documentLocation);
					return;
				}
				AddBriefDocumentTiff(filenames);
			}
			finally
			{
				if (imageHandle != Int32.MinValue)
				{
					TiffImageParser.Instance.Clean(imageHandle);
				}
			}
		}

		/// <summary>
		/// Same page-per-frame layout as the PDF path: a page break before every frame except the
		/// first, and each frame cropped before insertion.
		/// </summary>
		private void AddBriefDocumentTiff(ArrayList filenames)
		{
			for (int i = 0; i < filenames.Count; i++)
			{
				if (i != 0)
				{
					_builder.InsertBreak(BreakType.PageBreak);
				}
				AddBriefDocumentImage(CropImageForBrief((string)filenames[i]), i == 0, i == (filenames.Count - 1));
			}
		}

		/// <summary>
		/// Trims fixed fractions of each edge as set in "cms.booklet.crop" and returns the path of
		/// a new cropped file; with cropping off, the original path is returned untouched.
		/// </summary>
		private string CropImageForBrief(string originalFilename)
		{
			BriefCropConfiguration config = new BriefCropConfiguration(CMSConfigurationSettings.AppSettings["cms.booklet.crop"]);
			if (!config.Crop)
			{
				return originalFilename;
			}
			
			Bitmap originalBitmap = new Bitmap(originalFilename);
			
			// The config values are fractions of the image size. For example, a 1000x2000 image
			// with Top 0.1 and Bottom 0.05 loses 200 and 100 pixels, leaving a height of 1700.
			int top = Convert.ToInt32(originalBitmap.Height * config.Top); // Top
			int left = Convert.ToInt32(originalBitmap.Width * config.Left); // Left
			int bottom = Convert.ToInt32(originalBitmap.Height * config.Bottom);
			int right = Convert.ToInt32(originalBitmap.Width * config.Right);
			
			int newHeight = originalBitmap.Height - (top + bottom);
			int newWidth = originalBitmap.Width - (left + right);

			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug(string.Format("Brief Creation: Width {0}, Height {1}", originalBitmap.Width, originalBitmap.Height));
				CMSLogger.Logger.Debug(string.Format("Brief Creation: CropX1 {0}, CropY1 {1}", top, left));
				CMSLogger.Logger.Debug(string.Format("Brief Creation: CropX2 {0}, CropY2 {1}", bottom, right));
				CMSLogger.Logger.Debug(string.Format("Brief Creation: CropHeight {0}, CropWidth {1}", newHeight, newWidth));
			}
			
			// Rectangle takes (x, y, width, height), and it is passed left as x and top as y.
			Rectangle r = new Rectangle(left, top, newWidth, newHeight);
			Bitmap newBitmap = BitmapManipulator.CropBitmap(originalBitmap, r);
			
			StringBuilder newFilename = new StringBuilder();
			newFilename.Append(originalFilename);
			FileInfo fi = new FileInfo(originalFilename);
			ImageFormat imageFormat = ImageFormat.Bmp;
			// The crop file is named after the whole original path plus a suffix. A ".jpg"
			// extension (any case) stays JPEG as "x.jpg.crop.jpg"; every other format is saved as
			// a BMP with ".crop.bmp".
			if (fi != null && String.Compare(".jpg", fi.Extension, true) == 0)
			{
				newFilename.Append(".crop.jpg");
				imageFormat = ImageFormat.Jpeg;
			}
			else
			{
				newFilename.Append(".crop.bmp");
			}
			String filename = newFilename.ToString();
			
			newBitmap.Save(filename, imageFormat);
			newBitmap.Dispose();
			originalBitmap.Dispose();
			
			return filename;
		}

		/// <summary>
		/// The using block holds the image file open only while it is being inserted.
		/// </summary>
		private void AddBriefDocumentImage(string filename, bool firstFrameOfImage, bool lastFrameOfImage)
		{
			using (System.Drawing.Image bitmap = System.Drawing.Image.FromFile(filename))
			{

            if (CMSLogger.Logger.IsDebugEnabled)
            {
                CMSLogger.Logger.Debug("Brief Creation: About to add image to Brief - " + filename);
            }

			AsposeWordHelper.Instance.SetNormalStyle(_builder);
            Shape shape = _builder.InsertImage(bitmap);
			shape.WrapType = WrapType.None;
			shape.WrapSide = WrapSide.Both;
			shape.BehindText = false;
			shape.RelativeHorizontalPosition = RelativeHorizontalPosition.Page;
			shape.RelativeVerticalPosition = RelativeVerticalPosition.Page;

			// Maximise the size of the image in the page.
			shape.Width = _builder.PageSetup.PageWidth;
			// The box is the full page width and the page height less twice the footer distance,
			// set independently of the image's own proportions. For example, a 612x792 pt page
			// with a 36 pt footer distance gives 612x720, placed at Left 0 and Top 36.
			shape.Height = _builder.PageSetup.PageHeight - (_builder.PageSetup.FooterDistance * 2);
			shape.Left = (_builder.PageSetup.PageWidth - shape.Width) / 2;
			shape.Top = (_builder.PageSetup.PageHeight - shape.Height) / 2;

			shape.HorizontalAlignment = HorizontalAlignment.Center;
			shape.VerticalAlignment = VerticalAlignment.Top;

			// Ends the paragraph holding the image, so later content starts below it.
			_builder.Writeln();
			}
		}

		/// <summary>
		/// Any failure to reach the prefix session yields an empty list, so headers are then
		/// written without prefix substitution.
		/// </summary>
		private ArrayList GetDocumentPrefixList()
		{
			try
			{
				DocumentPrefixMgmtSession documentPrefixer = (DocumentPrefixMgmtSession)SessionResolver.Resolve(typeof(DocumentPrefixMgmtSession), "DocumentPrefixMgmtSession");
				return IteratorUtil.GetAllAndRelease(documentPrefixer.GetAllDocumentPrefixes());
			}
			catch (System.Exception)
			{
				return new ArrayList();
			}
		}

		public BookletConfig Config { get; set; }
		public Dictionary<string, string> Replacements { get { return _replacements; } set { _replacements = value; } }
		/// <summary>
		/// Replacement tags are applied before fields are updated, so fields refresh against the
		/// final text. Field update can be turned off with "cms.brief.updatewordfields", and its
		/// errors are ignored. The layout is then rebuilt so page numbers are current when the file
		/// is written.
		/// </summary>
		private void SaveBriefDocument(string fileName)
		{
			AsposeWordHelper.Instance.ReplaceTags(_builder.Document, _replacements);
			if (CMSConfigurationSettings.GetConfigBoolean("cms.brief.updatewordfields", true)) {
				try
				{
					AsposeWordHelper.Instance.UpdateFields(_builder.Document);
				}
				catch (System.Exception) { }
			}
			_builder.Document.UpdatePageLayout();
			_builder.Document.Save(fileName);
		}

        /// <summary>
        /// The "Template" contents style saves synchronously. Any other style, or a null Config,
        /// saves on a worker task bounded by "cms.brief.save.timeout" milliseconds.
        /// </summary>
        public void Save(string fileName)
        {
            var tokenSource = new CancellationTokenSource();
            var token = tokenSource.Token;

            if (Config != null && string.Compare(Config.TableOfContentsStyle, "Template", true) == 0)
            {
                SaveTemplatedBriefDocument(fileName, token);
            }
            else
            {
                int briefSaveTimeout = CMSConfigurationSettings.GetConfigInt("cms.brief.save.timeout", 1800000); // 30 minutes (default).

                Task document = Task.Factory.StartNew(() => SaveBriefDocument(fileName), token);
                // Wait returns false when the timeout elapses before the save finishes, and a
                // CMSException naming the booklet is then thrown.
                bool timedout = document.Wait(briefSaveTimeout, token);

                if (!timedout)
                {
                    throw new CMSException(string.Format("The brief {0} timed out before it could be saved", Config.BookletID));
                }
            }
        }

		/// <summary>
		/// CreateTableOfContents both builds the contents table and, when it finds a usable
		/// template table, switches _builder.Document to the combined document, so the save below
		/// writes that document.
		/// </summary>
		private void SaveTemplatedBriefDocument(string fileName, CancellationToken saveBriefToken)
		{
			AsposeWordHelper.Instance.ReplaceTags(_builder.Document, _replacements);

			Document doc;
			try
			{
				int lastSectionNumber = !string.IsNullOrEmpty(_lastSectionNumber) ? int.Parse(_lastSectionNumber.Split('.')[0]) : 0;
			}
			catch (Exception) { }
			doc = CreateTableOfContents();
			try
			{
				AsposeWordHelper.Instance.UpdateFields(_builder.Document);
			}
			catch (System.Exception) { }
			_builder.Document.UpdatePageLayout();
			_builder.Document.Save(fileName);
		}

		/// <summary>
		/// Returns the template document with the brief appended behind it, or null when the
		/// template has no table mentioning a BriefTOCTemplate field. Only in the first case does
		/// the builder move to the new document.
		/// </summary>
		private Document CreateTableOfContents()
		{			
			Dictionary<Heading, List<BriefDocument>> headings = new Dictionary<Heading, List<BriefDocument>>();
			// initialSectionNumber is the first number free for a section. headingNumber starts
			// one below it, so sections follow the introduction when it is numbered "1".
			int initialSectionNumber = 1;
			
			// When an introduction is present it always takes heading number 1 (letter from
			// ToLetter(1)), and numbered sections start at 2.
			if (Config.Introduction)
			{
				initialSectionNumber++;
				headings[new Heading(_introText, "1", BriefTOCTemplate.ToLetter(1))] = new List<BriefDocument>();
			}

			// Section entries (DocId -1) open a new heading. Every other entry is a document
			// listed under the current heading.
			List<IBookletContent> bookmarks = new List<IBookletContent>(_bookmarkToPageDict.Keys);
			Dictionary<IBookletContent, int> lastPage = new Dictionary<IBookletContent, int>();
			
			Heading heading = null;
			// Starts one below the first free number and is incremented before use. Without an
			// introduction the first heading is "1"; with one it is "2".
			int headingNumber = initialSectionNumber - 1;
			int documentNumber = 0;
			int documentCount = 0;
			int headingStartPage = 0;

			for (var i = 0; i < bookmarks.Count; i++)
			{
				// A section's start page is taken from the next entry, the first item after its
				// header.
				if (bookmarks[i].DocId == -1)
				{
					// A section that is the last entry has nothing after it, so the loop stops
					// without making a heading for it.
					if (i == (bookmarks.Count - 1)) break;
					headingNumber++;
					heading = new Heading(bookmarks[i].Name, headingNumber.ToString(), BriefTOCTemplate.ToLetter(headingNumber));
					headings[heading] = new List<BriefDocument>();
					documentCount = 0;
					headingStartPage = _bookmarkToPageDict[bookmarks[i + 1]].Page;
				}
				else
				{
				// documentNumber counts across the whole brief, while documentCount restarts at
				// each heading and numbers documents within it.
				documentNumber++;
				documentCount++;
				// Documents that come before any section header are grouped under a generated
				// "Documents" heading.
				if (heading == null)
				{
					headingNumber++;
					heading = new Heading("Documents", headingNumber.ToString(), BriefTOCTemplate.ToLetter(headingNumber));
					headings[heading] = new List<BriefDocument>();
				}
				
				// The layout is refreshed so PageCount, used for the last document's end page,
				// reflects the current content.
				_builder.Document.UpdatePageLayout();
				int documentStartPage = _bookmarkToPageDict[bookmarks[i]].Page;
				// PageStart shifts the pages to the printed numbering. For example, with
				// PageStart 3, a bookmark on page 5 becomes 7, and the end page shifts alike.
				documentStartPage += Config.PageStart - 1;
				// A document ends on the page before the next entry starts, or on the last page of
				// the document when it is the final entry.
				int documentEndPage = (i == bookmarks.Count - 1) ? _builder.Document.PageCount : _bookmarkToPageDict[bookmarks[i + 1]].Page - 1;
				documentEndPage += Config.PageStart - 1;
				string documentLetter = BriefTOCTemplate.ToLetter(documentNumber);
				
				// Page numbers relative to the heading, where 1 is the heading's first page. For
				// example, with headingStartPage 5, raw page 7 and PageStart 3, documentStartPage
				// is 9 and this gives 9 - (5 + 1) = 3.
				int headingDocumentStartPage = documentStartPage - (headingStartPage + Config.PageStart - 2);
				int headingDocumentEndPage = documentEndPage - (headingStartPage + Config.PageStart - 2);

				string documentDate = string.Empty;
                // BookletContents is indexed with the same i as bookmarks, so the two lists must
                // hold the items in the same order.
                if (BookletContents[i].DocId != InfoBase.INVALID_ID)
                {
                    IDataDrivenInfo dataDrivenInfo = EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, BookletContents[i].DocId, new List<string> { "oe.doc.date" });
                    if (dataDrivenInfo != null)
                    {
                        IDataDrivenAttribute documentAttribute = EntityUtil.GetAttribute("oe.doc.date", dataDrivenInfo);

                        // Only a real DateTime later than DateTimeUtil.MIN_VALUE is shown. It is
                        // converted to local time and formatted as a short date ("d"); otherwise
                        // the date stays empty.
                        if (documentAttribute != null && documentAttribute.Value is DateTime && (DateTime)documentAttribute.Value > DateTimeUtil.MIN_VALUE)
                        {
                            DateTime value = (DateTime)documentAttribute.Value;
                            value = value.ToLocalTime();
                            documentDate = value.ToString("d");
                        }
                    }
                }
				
				headings[heading].Add(new BriefDocument
				{
					documentTitle = bookmarks[i].Name,
					documentId = BookletContents[i].DocId,
					documentNumber = documentNumber.ToString(),
					documentLetter = documentLetter,
					documentPageStart = documentStartPage,
					documentPageEnd = documentEndPage,
					documentSection = heading.headingNumber,
					documentSectionLetter = heading.headingLetter,
					documentSectionName = heading.headingName,
					documentSectionNumber = documentCount.ToString(),
					documentSectionPageStart = headingDocumentStartPage,
					documentSectionPageEnd = headingDocumentEndPage,
					documentDate = documentDate,
				});
				}
			}
            // The appendix heading follows every numbered section. For example, three numbered
            // sections plus an introduction give appendix number 5.
            if (Config.Appendix) {
				int appendixSectionNumber = _bcToHeadingDict.Count + 1;
				if (Config.Introduction)
				{
					appendixSectionNumber++;
				}
				headings[new Heading(_appendixText, System.Convert.ToString(appendixSectionNumber), BriefTOCTemplate.ToLetter(appendixSectionNumber))] = new List<BriefDocument>();
			}

			Document tocDocument = new Document();
			// With no template configured, a blank document is used; it has no table, so the
			// method returns null.
			if (Config.TableOfContentsTemplate != null)
			{
				IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(Config.TableOfContentsTemplate.ID, null);
				string temp = FileSystemLayer.GetTempFileName();
				try {
					try {
						FileTransferClient transferClient = new FileTransferClient(true);
						transferClient.Download(document.FSID, document.InfoID, document.ID, document.Version, temp, null);
						CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'");
						tocDocument = new Document(temp);
					} catch (Exception e) {
						CMSLogger.Logger.Error(e);
					}
				} finally {
					FileSystemLayer.TryDeleteIfExists(temp);
				}
			}

			Aspose.Words.Tables.Table tocTable = null;
			// The first table in the template's first section whose text contains any
			// BriefTOCTemplate field becomes the contents table.
			foreach (Aspose.Words.Tables.Table t in tocDocument.FirstSection.Body.GetChildNodes(NodeType.Table, true))
			{
			   foreach (string field in BriefTOCTemplate.Fields)
			   {
					if (t.Range.Text.Contains(field))
					{
						tocTable = t;
						break;
					}
				}
				if (tocTable != null)
				{
					break;
				}
			}
			
			// The text of the first non-blank footer becomes the page number format, and that
			// footer is then emptied by replacing ".*" with nothing.
			foreach (HeaderFooter headerFooter in tocDocument.FirstSection.HeadersFooters)
			{
				if (!string.IsNullOrWhiteSpace(headerFooter.GetText()) && (headerFooter.HeaderFooterType == HeaderFooterType.FooterPrimary || headerFooter.HeaderFooterType == HeaderFooterType.FooterEven || headerFooter.HeaderFooterType == HeaderFooterType.FooterFirst))
				{
					Config.PageNumberFormat = headerFooter.GetText().Trim();
					headerFooter.Range.Replace(new Regex(".*"), string.Empty, new FindReplaceOptions(FindReplaceDirection.Forward));
					break;
				}
			}

			// The brief is appended after the template, so the contents pages come first in the
			// combined document.
			tocDocument.AppendDocument(_builder.Document, Aspose.Words.ImportFormatMode.KeepSourceFormatting);
			Document result;

			if ((tocTable == null) || (tocTable.Rows.Count == 0))
			{
				result = null;
			}
			else
			{
			// From here the builder writes into the combined document, and later calls work on it.
			_builder.Document = tocDocument;
			_builder.MoveToDocumentStart();

			Node tocTableItemTemplate;
			Node tocTableColumnHeader = null;
			Node tocTableLastItemTemplate;

			tocTableItemTemplate = tocTable.Clone(true) as Aspose.Words.Tables.Table;
			// With two or more rows, the first row is the per-heading row and the last row is the
			// per-document row. A single-row table has no heading row, and that row serves as the
			// document row.
			tocTableColumnHeader = tocTable.Rows.Count > 1 ? tocTable.FirstRow.Clone(true) : null;
			tocTableLastItemTemplate = tocTable.Rows.Count > 1 ? tocTable.LastRow : tocTable.FirstRow;

			// The rows are cleared after being cloned, and the table is then rebuilt from those
			// clones for every heading and document.
			tocTable.Rows.Clear();
			
			Dictionary<string, string> substitutes;
			foreach (Heading sectionHeading in headings.Keys)
			{
				substitutes = sectionHeading.Substitutes;

				// One heading row per heading, with that heading's placeholders filled in.
				if (tocTableColumnHeader != null)
				{
					Node tocTableNewItem = tocTable.AppendChild(tocTableColumnHeader.Clone(true));
					foreach (string key in substitutes.Keys)
					{
						tocTableNewItem.Range.Replace(key, substitutes[key], new FindReplaceOptions(FindReplaceDirection.Forward));
					}
				}
				
				foreach (BriefDocument document in headings[sectionHeading])
				{
					// The bookmark is found by document id; if the same document appears twice,
					// the first matching entry is used.
					IBookletContent bookMark = _bookmarkToPageDict.Keys.Where(b => b.DocId == document.documentId).FirstOrDefault();
					substitutes = document.Substitutes(EntityUtil.Instance.FindByPrimaryKey(KnownDataDrivenEntities.DOCUMENT, document.documentId, null));
					Node tocTableNewItem = tocTable.AppendChild(tocTableLastItemTemplate.Clone(true));
					foreach (string key in substitutes.Keys)
					{
						// Page placeholders are not replaced by text. Their value and bookmark
						// name are stored in the static fields, and the Replace call below uses
						// the link callback to put a hyperlink to that bookmark in their place.
						if (string.Compare(key, "<DocumentPage>") == 0 || string.Compare(key, "<DocumentHeadingPageStart>") == 0)
						{
							hyperlinkText = substitutes[key];
							hyperlinkDest = _bookmarkToPageDict[bookMark].Name;
							tocTableNewItem.Range.Replace(key, string.Empty, findReplaceOptions);
						} 
						else 
						{
							tocTableNewItem.Range.Replace(key, substitutes[key], new FindReplaceOptions(FindReplaceDirection.Forward));
						}
					}
				}
			}
				result = (Document) tocDocument;
			}

			return result;
		}

		/// <summary>
		/// A page break comes first unless the previous item was also a section header, so
		/// consecutive headers share a page. The header is then written in its own continuous
		/// section and its page and bookmark are recorded. If the section has a Word document, its
		/// tags are filled and it is appended.
		/// </summary>
		public void AddSection(IBookletContent sectionContent, string documentLocation, string sectionNumber)
		{
			if (!string.IsNullOrEmpty(sectionNumber))
			{
				// Only numbered sections are stored, so unnumbered ones do not count toward the
				// appendix number.
				_bcToHeadingDict[sectionContent] = sectionNumber;
			}
			_lastSectionNumber = sectionNumber;

			if (!_firstCatgegory && _lastItemAdded != LastItemAdded.SECTIONHEADER)
			{
				_builder.InsertBreak(BreakType.PageBreak);
			}
			
			_builder.InsertBreak(BreakType.SectionBreakContinuous);
			AddCategoryHeader(sectionContent.Name, sectionContent.Level);
			
			// The layout is updated so PageCount is the page the header was just written on; that
			// becomes the section's recorded start page.
			_builder.Document.UpdatePageLayout();
			_bookmarkToPageDict[sectionContent] = new BriefBookmark(_builder.Document.PageCount, bookmarkCounter.ToString() + "." + sectionContent.Name);
			
			_firstCatgegory = false;
			_lastItemAdded = LastItemAdded.SECTIONHEADER;
			// An empty run between StartBookmark and EndBookmark gives the bookmark a position for
			// the contents hyperlinks to target.
			_builder.StartBookmark(bookmarkCounter.ToString() + "." + sectionContent.Name);
			_builder.Write(string.Empty);
			_builder.EndBookmark(bookmarkCounter.ToString() + "." + sectionContent.Name);

			bookmarkCounter++;

			// A section without a document file, or whose file does not exist, is just a header.
			if (string.IsNullOrEmpty(documentLocation) || !FileSystemLayer.FileExists(documentLocation))
			{
				return;
			}

			string temp = FileSystemLayer.GetTempFileName(".doc");
			try {
				// Only Word section documents are used; any other type adds nothing beyond the
				// header.
				if (DocumentHelper.GetDocumentType(documentLocation) != DocumentType.Word)
					return;

				var replacements = new Dictionary<string, string>();
				// Semicolons in the section name become paragraph breaks in the filled-in text.
				// For example, "Part A;Costs" becomes two lines.
				string sectionName = sectionContent.Name.Replace(';', '\r');
				replacements["HeadingTitle"] = sectionName;
				replacements["HeadingName"] = sectionName;
				replacements["SecTitle"] = sectionName;
				replacements["HeadingNumber"] = sectionNumber;
				replacements["SecNumber"] = sectionNumber;

				var tmpDoc = new Aspose.Words.Document(documentLocation);
				AsposeWordHelper.Instance.ReplaceTags(tmpDoc, replacements);

				// The filled copy is saved to a temporary file and appended from there, so the
				// original section document is left unchanged.
				FileSystemLayer.DeleteIfExists(temp);
				tmpDoc.Save(temp);

				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temp + "'");
				
				AddBriefDocumentWord(temp);
				_builder.MoveToDocumentEnd();
				// After a section document, a page break ensures the next item starts on a fresh
				// page.
				_builder.InsertBreak(BreakType.PageBreak);
			} catch (Exception e) {
				CMSLogger.Logger.Error("Failed to add element to PDF", e);
			} finally {
				FileSystemLayer.TryDeleteIfExists(temp);
			}
		}

		/// <summary>
		/// Records the page and bookmark name before the header and content are written, so the
		/// recorded page is where the document begins. Unsupported or missing content is reported
		/// inside the brief rather than stopping the build.
		/// </summary>
		public void AddDocument(IBookletContent sectionContent, IDocumentInfo docInfo, string documentLocation)
		{
			IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(sectionContent.DocId);
			
			// A document that directly follows a section header stays on the header's page; any
			// other document starts a new page.
			if (!_firstDocument && _lastItemAdded != LastItemAdded.SECTIONHEADER)
			{
				InsertBreak(DocBreakType.PageBreak);
			}

			_builder.MoveToDocumentEnd();
			_builder.Document.UpdatePageLayout();
			// Spaces become underscores in this bookmark name, unlike section bookmark names,
			// which keep the name as given.
			string sectionName = sectionContent.Name.Replace(" ", "_");
			_bookmarkToPageDict[sectionContent] = new BriefBookmark(_builder.Document.PageCount, bookmarkCounter.ToString() + "." + sectionName);
			AddHeader(docInfo, sectionContent.Level, sectionContent.Name);

			// When the file is missing, the page entry is already recorded, but no bookmark is
			// written, the counter is not advanced and _lastItemAdded keeps its previous value.
			if (!File.Exists(documentLocation))
			{
				return;
			}

			_builder.StartBookmark(bookmarkCounter.ToString() + "." + sectionName);
			
			_builder.Write(string.Empty);
			_builder.EndBookmark(bookmarkCounter.ToString() + "." + sectionName);

            bookmarkCounter++;

            // A CMSException here means a notice has already been written in the document's place,
            // so the build carries on with the next item.
            try
            {
			    AddDocument(documentLocation, Path.GetFileName(documentLocation));
            }
            catch (CMSException)
            {
            }

			// Appending may leave the cursor inside the added content, so the builder moves to the
			// end before adding the line break.
			_builder.MoveToDocumentEnd();
			_builder.InsertBreak(BreakType.LineBreak);

			_firstDocument = false;
			_lastItemAdded = LastItemAdded.DOCUMENT;
		}

		/// <summary>
		/// Adds fixed entries to the caller's table and applies all of it as tags; Hashtable.Add
		/// throws if the caller already supplied one of these keys.
		/// </summary>
		public void FormatBriefDocument(IBooklet briefInfo, Hashtable replacements)
		{
			replacements.Add("<BriefTitle>", briefInfo.Name);
			replacements.Add("^n", "^m");
			replacements.Add("^b", "^m");
			AsposeWordHelper.Instance.ReplaceTags(_builder.Document, replacements);
		}

		/// <summary>
		/// Writes a visible level-1 "Appendix" heading on a new page and then returns the cursor to
		/// Normal style.
		/// </summary>
		public void AddAppendix()
		{
			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding an Appendix");
			}

			_builder.InsertBreak(BreakType.PageBreak);
			_builder.InsertParagraph();

			// Clear all formatting
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();

			Style mystyle = AsposeWordHelper.Instance.GetOrCreateListStyle(_builder.Document, BriefStyles.STYLE_BRIEF_HEADING_LVL_1);
			_builder.CurrentParagraph.ParagraphFormat.Style = mystyle;
			_builder.Writeln("Appendix");

			// Add an empty paragraph for the word 'appendix'
			_builder.InsertParagraph();

			// Reset back to the normal style
			_builder.CurrentParagraph.ParagraphFormat.Style = _builder.Document.Styles[StyleIdentifier.Normal];
		}

		public void InsertParagraph()
		{
			_builder.InsertParagraph();
		}

		public void MoveToDocumentEnd()
		{
			_builder.MoveToDocumentEnd();
		}

		/// <summary>
		/// The type is decided from documentName, not from the stored location, so the name's
		/// extension picks the conversion. Temporary files from the e-mail and XPS conversions are
		/// deleted in the finally block.
		/// </summary>
		public void AddDocument(string documentLocation, string documentName)
		{
			CMSLogger.Logger.Debug("Brief Creation: Adding the Document " + documentLocation);
			_builder.Document.UpdatePageLayout();
			string tmpLocation = string.Empty;
			try
			{
				DocumentType documentType = DocumentHelper.GetDocumentType(documentName);

				switch (documentType)
				{
					case DocumentType.Word:
						AddBriefDocumentWord(documentLocation);
						break;
					case DocumentType.Tiff:
						AddBriefDocumentTiff(documentLocation, documentName);
						break;
					case DocumentType.Pdf:
						AddBriefDocumentPDF(documentLocation);
						break;
					case DocumentType.Image:
						AddBriefDocumentImage(documentLocation, true, true);
						break;
					case DocumentType.Text:
						AddBriefTextDocument(documentLocation);
						break;
					case DocumentType.Email:
						// E-mail is converted to a Word file first; an empty result is treated
						// like an unsupported type.
						tmpLocation = DocumentConvert.EmailToWord(documentLocation);
						if (String.IsNullOrEmpty(tmpLocation))
						{
							throw new CMSException(AddUnsupportedDocumentWarning(documentName));
						}
						AddBriefDocumentWord(tmpLocation);
						break;
					case DocumentType.Xps:
						// XPS is turned into a temporary PDF and then added as PDF page images.
						tmpLocation = FileSystemLayer.GetTempFileName(Path.GetFileNameWithoutExtension(documentName), ".pdf");
						var valueAsposeXps = AsposePdfHelper.Instance.GeneratePDFFromFile(documentLocation, tmpLocation);
						CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tmpLocation + "'");
						AddBriefDocumentPDF(tmpLocation);
						break;
					case DocumentType.WordPerfect:
						AddBriefDocumentPDF(ConvertWordPerfect2Pdf(documentLocation));
						break;
					// An unknown type writes the unsupported notice into the brief and throws it
					// as a CMSException, which the calling AddDocument swallows.
					default:
						CMSLogger.Logger.Warn("Brief Creation: The document " + documentLocation + " is not a supported type in the Brief");
						throw new CMSException(AddUnsupportedDocumentWarning(documentName));
				}
			}
			catch (UnsupportedFileFormatException e)
			{
				// A file the Aspose loader cannot read is logged and skipped without any notice in
				// the brief.
				CMSLogger.Logger.Error("Error adding document: " + documentName, e);
			}
			finally
			{
				// The layout is refreshed after every add, even a failed one, so page counts taken
				// later are current.
				_builder.Document.UpdatePageLayout();
				FileSystemLayer.DeleteIfExists(tmpLocation);
			}
		}

		/// <summary>
		/// Exposes the live builder, so callers can write at the current cursor position or change
		/// its document.
		/// </summary>
		public DocumentBuilder InternalBuilder
		{
			get
			{
				return _builder;
			}
		}

		// Format of the command :
		//   "python" or the like exe line options
		//   "C:\Program Files (x86)\OpenOffice.org 3\program\DocumentConverter.py" or the like interpreting line options
		//   <source filename>
		//   <target filename>
		private string ConvertWordPerfect2Pdf(string filename)
		{
			// Returns an empty string when conversion is turned off in
			// "cms.brief.wordperfect.enabled" or any step throws; otherwise it returns the path of
			// the PDF the converter was asked to write.
			try
			{
				if (!CMSConfigurationSettings.GetConfigBoolean("cms.brief.wordperfect.enabled", false))
				{
					return string.Empty;
				}

				string exe = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.exe", @"C:\Program Files (x86)\OpenOffice.org 3\program\python");
				string script = CMSConfigurationSettings.GetConfigString("cms.brief.wordperfect.script", "\"C:\\Program Files (x86)\\OpenOffice.org 3\\program\\DocumentConverter.py\"");
				string temporaryFile = FileSystemLayer.GetTempFileName(".pdf");

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug("Using command to convert Wordperfect .wpd to .pdf...");
					CMSLogger.Logger.DebugFormat("{0} {1} {2} {3}", exe, script, filename, temporaryFile);
				}

				Process escriptProcess = new Process();
				escriptProcess.StartInfo.FileName = exe;
				escriptProcess.StartInfo.UseShellExecute = false;
				escriptProcess.StartInfo.CreateNoWindow = true;
				// Character 34 is a double quote. Quotes already around the script setting are
				// trimmed, so it is quoted once.
				escriptProcess.StartInfo.Arguments = " " + (char) 34 + script.Trim((char) 34) + (char) 34 + " " + (char) 34 + filename + (char) 34 + " " + (char) 34 + temporaryFile + (char) 34;

				escriptProcess.Start();
				// Waits at most 60 seconds and then returns the target path, whether or not the
				// converter has finished.
				escriptProcess.WaitForExit(60000); // 1 minute (60 seconds * 1000 milli-seconds).

				if (CMSLogger.Logger.IsDebugEnabled)
				{
					CMSLogger.Logger.Debug(string.Format("Wordperfect command exit code... {0}", escriptProcess.ExitCode));
				}
				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + temporaryFile + "'");
				return temporaryFile;
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				return string.Empty;
			}
		}

		/// <summary>
		/// Logs the missing file and writes a Normal-style notice where the document would have
		/// gone.
		/// </summary>
		public void AddMissingDocumentWarning(IDocumentInfo documentInfo, string documentLocation)
		{
			if (CMSLogger.Logger.IsWarnEnabled)
			{
				CMSLogger.Logger.Warn(string.Format("Brief Creation: The document {0}:{1} does not exist", documentInfo.ID, documentLocation));
			}

			StringBuilder errorBuilder = new StringBuilder();
			errorBuilder.Append("The file for the document '");
			errorBuilder.Append(documentInfo.Name);
			errorBuilder.Append("' could not be found in the archive. Contact technical support if it is essential that you include this document in the Brief.");

			_builder.CurrentParagraph.ParagraphFormat.Style = _builder.Document.Styles[StyleIdentifier.Normal];
			_builder.Write(errorBuilder.ToString());
			_builder.InsertParagraph();
		}

		/// <summary>
		/// Writes the document's heading in a new continuous section, using a hidden heading style
		/// chosen by level. The heading is written only when Config.ShowDocumentsInBookMark is set,
		/// and formatting is cleared afterwards.
		/// </summary>
		public void AddHeader(IDocumentInfo documentInfo, int level, string documentName)
		{
			CMSLogger.Logger.Debug("Brief Creation: Adding the Document Header " + documentInfo.Name);

			ArrayList prefixList = GetDocumentPrefixList();
			string temp = documentName;
			// Prefixes with empty names are skipped, because an empty prefix would match every
			// name.
			foreach (DocumentPrefixInfo prefix in prefixList) {
				if (prefix.Name.Length == 0) {
					continue;
				}
				string name = prefix.Name + " - ";
				if (temp.StartsWith(name)) {
					// The first prefix followed by " - " at the start of the name is swapped for
					// its description. For example, with prefix "EX" described as "Exhibit", "EX -
					// Letter" becomes "Exhibit - Letter". Replace changes every occurrence of the
					// prefix text in the name, not only the leading one.
					temp = temp.Replace(prefix.Name, prefix.Description);
					break;
				}
			}

			string headerStyle = string.Empty;

			// Getting style based on the level
			switch (level)
			{
				// Levels 1 to 3 map to their own hidden heading style, and any other level,
				// including 0 or negative values, uses the level-3 style.
				case 1:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_1;
					break;
				case 2:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_2;
					break;
				case 3:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;
					break;
				default:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;
					break;
			}

			_builder.InsertBreak(BreakType.SectionBreakContinuous);

			// Clear all formatting
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();

			if (Config.ShowDocumentsInBookMark)
			{
				Style mystyle = AsposeWordHelper.Instance.GetOrCreateListStyle(_builder.Document, headerStyle);
				_builder.CurrentParagraph.ParagraphFormat.Style = mystyle;
				_builder.Writeln(temp);
			}

			// Reset Font & Paragraph formatting to default
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();
		}

		/// <summary>
		/// Writes a section name in the hidden heading style for its level, using the same level
		/// mapping as AddHeader. It is always written, unlike document headings.
		/// </summary>
		public void AddCategoryHeader(string category, int level)
		{
			string headerStyle = string.Empty;

			// Getting style based on the level
			switch (level)
			{
				case 1:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_1;
					break;
				case 2:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_2;
					break;
				case 3:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;
					break;
				default:
					headerStyle = BriefStyles.STYLE_HIDDEN_BRIEF_HEADING_LVL_3;
					break;
			}
			
			CMSLogger.Logger.Debug("Brief Creation: Adding the category header " + category);

			// Clear all formatting
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();

			Style mystyle = AsposeWordHelper.Instance.GetOrCreateListStyle(_builder.Document, headerStyle);
			_builder.CurrentParagraph.ParagraphFormat.Style = mystyle;
			_builder.Writeln(category);

			// Reset Font & Paragraph formatting to default
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();
		}

		/// <summary>
		/// Translates the caller's break type into an Aspose break; values not listed insert
		/// nothing.
		/// </summary>
		public void InsertBreak(DocBreakType breakType)
		{
			switch (breakType)
			{
				case DocBreakType.SectionBreakNewPage:
					_builder.InsertBreak(BreakType.LineBreak);
					break;
				case DocBreakType.PageBreak:
					_builder.InsertBreak(BreakType.PageBreak);
					break;
				case DocBreakType.SectionBreakContinuous:
					_builder.InsertBreak(BreakType.SectionBreakContinuous);
					break;
			}
		}

		/// <summary>
		/// Writes a visible level-1 "Introduction" heading followed by a page break.
		/// </summary>
		public void AddIntroduction()
		{
			if (CMSLogger.Logger.IsDebugEnabled)
			{
				CMSLogger.Logger.Debug("Brief Creation: Adding Introduction page");
			}

			// Default style
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();

			Style mystyle = AsposeWordHelper.Instance.GetOrCreateListStyle(_builder.Document, BriefStyles.STYLE_BRIEF_HEADING_LVL_1);
			_builder.CurrentParagraph.ParagraphFormat.Style = mystyle;
			_builder.Writeln("Introduction");

			// Clear back to the default
			_builder.ParagraphFormat.ClearFormatting();
			_builder.Font.ClearFormatting();

			_builder.InsertBreak(BreakType.PageBreak);
		}

		/// <summary>
		/// When a template file exists, a page break after its content starts the brief on a new
		/// page. A contents field is then added unless the "Template" style with hyperlinks is set,
		/// in which case CreateTableOfContents builds the contents at save time.
		/// </summary>
		public void AddHeader(IBooklet briefInfo, string templateFileName, bool createTOC)
		{
			if (templateFileName != null && FileSystemLayer.FileExists(templateFileName))
			{
				_builder.MoveToDocumentEnd();
				_builder.InsertBreak(BreakType.PageBreak);
				_builder.MoveToDocumentEnd();
			}

			if (createTOC && !(string.Compare(Config.TableOfContentsStyle, "Template", true) == 0 && Config.HyperlinksInTOC))
			{
				_builder.ParagraphFormat.ClearFormatting();
				_builder.Font.ClearFormatting();

				Style mystyle = AsposeWordHelper.Instance.GetOrCreateListStyle(_builder.Document, BriefStyles.STYLE_BRIEF_TOC);
				mystyle.BaseStyleName = _builder.Document.Styles[StyleIdentifier.Header].Name;
				_builder.CurrentParagraph.ParagraphFormat.Style = mystyle;
				_builder.Writeln("Table of Contents");
				
				// Both TOC field codes use \h for hyperlinked entries, \z to hide page numbers in
				// web view, and \t to map each listed style to a level 1 to 5. The
				// "cms.brief.headings.standard" setting adds \o, so built-in heading levels are
				// picked up too.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.brief.headings.standard", false))
					_builder.InsertTableOfContents("\\o \\h \\z \\t \"HiddenDocHeadingLevel1,1,HiddenBriefHeadingLevel1,1,DocHeadingLevel1,1,BriefHeadingLevel1,1,HiddenDocHeadingLevel2,2,HiddenBriefHeadingLevel2,2,DocHeadingLevel2,2,BriefHeadingLevel2,2,HiddenDocHeadingLevel3,3,HiddenBriefHeadingLevel3,3,DocHeadingLevel3,3,BriefHeadingLevel3,3,HiddenDocHeadingLevel4,4,HiddenBriefHeadingLevel4,4,DocHeadingLevel4,4,BriefHeadingLevel4,4,HiddenDocHeadingLevel5,5,HiddenBriefHeadingLevel5,5,DocHeadingLevel5,5,BriefHeadingLevel5,5\"");
				else
					_builder.InsertTableOfContents("\\h \\z \\t \"HiddenDocHeadingLevel1,1,HiddenBriefHeadingLevel1,1,DocHeadingLevel1,1,BriefHeadingLevel1,1,HiddenDocHeadingLevel2,2,HiddenBriefHeadingLevel2,2,DocHeadingLevel2,2,BriefHeadingLevel2,2,HiddenDocHeadingLevel3,3,HiddenBriefHeadingLevel3,3,DocHeadingLevel3,3,BriefHeadingLevel3,3,HiddenDocHeadingLevel4,4,HiddenBriefHeadingLevel4,4,DocHeadingLevel4,4,BriefHeadingLevel4,4,HiddenDocHeadingLevel5,5,HiddenBriefHeadingLevel5,5,DocHeadingLevel5,5,BriefHeadingLevel5,5\"");

				// The contents are closed off in their own section, and the brief continues on the
				// next page.
				_builder.InsertBreak(BreakType.SectionBreakContinuous);
				_builder.InsertBreak(BreakType.PageBreak);
			}
		}

		public List<string> Errors
		{
			get
			{
				return _errors;
			}
		}

		/// <summary>
		/// Must list the items in the order they were added, because CreateTableOfContents reads it
		/// by the same index as the recorded bookmarks.
		/// </summary>
		public List<IBookletContent> BookletContents { get; set; }

		/// <summary>
		/// Turns each match into an internal hyperlink whose text and bookmark target come from the
		/// static hyperlinkText and hyperlinkDest fields.
		/// </summary>
		private class ReplaceWithLinkEvaluator : IReplacingCallback
		{
			private readonly FindReplaceOptions mOptions;

			public ReplaceWithLinkEvaluator(FindReplaceOptions findReplaceOptions)
			{
				mOptions = findReplaceOptions;
			}

			public ReplaceAction Replacing(ReplacingArgs args)
			{
				var docBuilder = new DocumentBuilder((Document)args.MatchNode.Document);
				// The builder is placed at the matched node, so the hyperlink is inserted where
				// the placeholder sits; the true argument makes the target a bookmark name rather
				// than a URL.
				docBuilder.MoveTo(args.MatchNode);
				docBuilder.InsertHyperlink(hyperlinkText, hyperlinkDest, true);
				// The matched placeholder text is replaced with nothing, leaving only the inserted
				// hyperlink.
				args.Replacement = "";
				return ReplaceAction.Replace;
			}
		}
	}
}
