/*
 * Compiles an included tagged document and moves letterhead headers and footers into a target
 * Aspose.Words document. PrepareDocument merges the tag's own child tags with the caller's tags,
 * compiles the file and loads the result. For letterhead tags it also records a temp file path in
 * header/footer slots of the shared ICompilerState. PrepareHeaderFooter must run after those slots
 * are filled. It copies each recorded file's headers or footers into every section of the target
 * through InsertHeaderFooter, then deletes the temp files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aspose.Words;
using CMS.Business.Tag.Language;
using CMS.Business.Tag.Language.Standard;
using CMS.Business.Tag.Language.Interpreters;

using CMS.Business.Util;

namespace CMS.Business.Tag.Util
{
	/// <summary>
	/// Helper class used for performing actions on tagged Word/Excel/etc documents that do not
	/// relate to displaying or spell checking the documents.
	/// </summary>
	public class TaggedDocumentHelper
	{
		#region Methods

		/// <summary>
		/// Does text substitution on the given file to replace the tags with their content and,
		/// for letterhead tags, records the temporary header/footer files in the compiler state.
		/// </summary>
		/// <param name="filename">The physical filename to process for tags</param>
		/// <returns>The compiled document.</returns>
		public static Document PrepareDocument(Document document, string filename, CMS.Business.Doc.IDocumentInfo documentInfo, ITag tag, List<ITag> tags, ref ICompilerState state)
		{
			// Starts the working tag list from the included tag's own child tags.
			List<ITag> dts = new List<ITag>();
			TagHelper.Add(tag.Tags, dts);

			StandardTagDocumentPreprocessor sdtPreProcessor = new StandardTagDocumentPreprocessor();
			string errorText = "";
			// Preprocessing may rewrite filename through ref, and the compile and load below use
			// the rewritten name. A failure is only logged and processing continues.
			if (!sdtPreProcessor.Preprocess(documentInfo, ref filename, out errorText))
			{
				CMSLogger.Logger.WarnFormat("Failed to preprocess included document for {0} with {1}", tag.Name, errorText);
			}
			
			List<ITag> ts = new List<ITag>();
			// A caller tag that equals a child tag and has the same opening and closing
			// (case-insensitive) replaces that child with a deep copy, which keeps the child's
			// position and avoids sharing the caller's instance. Every other caller tag is
			// collected in ts.
			foreach (ITag t in tags)
			{
				bool found = true;
				for (int i = 0; i < dts.Count; i++)
				{
					if (dts[i].Equals(t) && 
						string.Compare(dts[i].Opening, t.Opening, true) == 0 &&
						string.Compare(dts[i].Closing, t.Closing, true) == 0)
					{
						// Same tag - we need a deep copy because the hierarchy of tags might be different (actually is guaranteed to be different in this case)
						ITag dt = CMS.Business.DataDriven.EntityUtil.DeepCopy<ITag>(t);
						dts[i] = dt;
						found = false;
						break;
					}
				}
				if (found)
				{
					ts.Add(t);
				}
			}
			
			// Caller tags with no match are added after the child tags.
			dts = TagHelper.Add(ts, dts, true);

			ITagCompiler compiler = new TagDocumentCompiler();
			// A failed compile is logged against the file and then raised as an
			// ApplicationException naming the document.
			if (!compiler.Compile(documentInfo, dts, filename, ref state))
			{
				CMSLogger.Logger.Error(string.Format("Compilation Failure for {0}.", filename));

				throw new ApplicationException(string.Format("It was not possible to perform text substitution for {0}.", documentInfo.Name));
			}

			// Loads the compiled output from the possibly rewritten filename.
			Document destinationDocument = new Document(filename);
			
			if (PrimitiveTagHelper.IsLetterheadTag(tag))
			{
				// The temp file takes the extension of the document's name, and the save below
				// uses that same extension as its format.
				string tempFile = CMS.Business.Doc.FileSystemLayer.GetTempFileName(CMS.Business.Doc.FileSystemLayer.GetExtension(documentInfo.Name));
				// Only the first matching branch runs, and each branch fills a slot only while it
				// is still empty, so the first letterhead tag to claim a slot keeps it. The
				// combined header-footer branches put the same temp file in both a header slot and
				// a footer slot.
				if (PrimitiveTagHelper.IsFirstPageHeaderFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.FirstPageHeader))
					{
						state.FirstPageHeader = tempFile;
					}
					if (string.IsNullOrEmpty(state.FirstPageFooter))
					{
						state.FirstPageFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsFollowOnHeaderFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.FollowOnHeader))
					{
						state.FollowOnHeader = tempFile;
					}
					if (string.IsNullOrEmpty(state.FollowOnFooter))
					{
						state.FollowOnFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsOddPageHeaderFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.OddPageHeader))
					{
						state.OddPageHeader = tempFile;
					}
					if (string.IsNullOrEmpty(state.OddPageFooter))
					{
						state.OddPageFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsEvenPageHeaderFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.EvenPageHeader))
					{
						state.EvenPageHeader = tempFile;
					}
					if (string.IsNullOrEmpty(state.EvenPageFooter))
					{
						state.EvenPageFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsFollowOnHeaderTag(tag))
				{
					if (string.IsNullOrEmpty(state.FollowOnHeader))
					{
						state.FollowOnHeader = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsOddPageHeaderTag(tag))
				{
					if (string.IsNullOrEmpty(state.OddPageHeader))
					{
						state.OddPageHeader = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsEvenPageHeaderTag(tag))
				{
					if (string.IsNullOrEmpty(state.EvenPageHeader))
					{
						state.EvenPageHeader = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsFollowOnFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.FollowOnFooter))
					{
						state.FollowOnFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsOddPageFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.OddPageFooter))
					{
						state.OddPageFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsEvenPageFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.EvenPageFooter))
					{
						state.EvenPageFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsFirstPageHeaderTag(tag))
				{
					if (string.IsNullOrEmpty(state.FirstPageHeader))
					{
						state.FirstPageHeader = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsFirstPageFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.FirstPageFooter))
					{
						state.FirstPageFooter = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsHeaderTag(tag))
				{
					if (string.IsNullOrEmpty(state.Header))
					{
						state.Header = tempFile;
					}
				}
				else if (PrimitiveTagHelper.IsFooterTag(tag))
				{
					if (string.IsNullOrEmpty(state.Footer))
					{
						state.Footer = tempFile;
					}
				}
				else
				{
					// A letterhead tag that matches none of the specific checks claims the general
					// Header and Footer slots.
					if (string.IsNullOrEmpty(state.Header))
					{
						state.Header = tempFile;
					}
					if (string.IsNullOrEmpty(state.Footer))
					{
						state.Footer = tempFile;
					}
				}

				// The compiled document is written to the temp file only when
				// state.HasHeaderOrFooter is set, because PrepareHeaderFooter later reads these
				// files back.
				if (state.HasHeaderOrFooter)
				{
					// Save the tempFile for header/footer entry o move to the final Document
					AsposeSaveHelper.AsposeSave(destinationDocument, tempFile, CMS.Business.Doc.FileSystemLayer.GetExtension(tempFile));
					CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempFile + "'");
				}
			}

			return destinationDocument;
		}

		/// <summary>
		/// Returns false for a null document without touching state.
		/// </summary>
		public static bool PrepareHeaderFooter(Document document, CMS.Business.Tag.Language.ICompilerState state)
		{
			if (document == null)
			{
				return false;
			}
					 
			// Order matters because InsertHeaderFooter clears each target before filling it.
			// General slots go first and page-specific ones after, so with both Header and
			// FirstPageHeader set, HeaderFirst ends with FirstPageHeader's content while even and
			// primary headers keep Header's.
			if (!string.IsNullOrEmpty(state.Header))
			{
				InsertHeaderFooter(state.Header, document, new HeaderFooterType[] { HeaderFooterType.HeaderEven, HeaderFooterType.HeaderFirst, HeaderFooterType.HeaderPrimary });
			}
			if (!string.IsNullOrEmpty(state.Footer))
			{
				InsertHeaderFooter(state.Footer, document, new HeaderFooterType[] { HeaderFooterType.FooterEven, HeaderFooterType.FooterFirst, HeaderFooterType.FooterPrimary });
			}
			if (!string.IsNullOrEmpty(state.FirstPageHeader))
			{
				InsertHeaderFooter(state.FirstPageHeader, document, new HeaderFooterType[] { HeaderFooterType.HeaderFirst });
			}
			if (!string.IsNullOrEmpty(state.FollowOnHeader))
			{
				InsertHeaderFooter(state.FollowOnHeader, document, new HeaderFooterType[] { HeaderFooterType.HeaderEven, HeaderFooterType.HeaderPrimary });
			}
			if (!string.IsNullOrEmpty(state.OddPageHeader))
			{
				InsertHeaderFooter(state.OddPageHeader, document, new HeaderFooterType[] { HeaderFooterType.HeaderPrimary });
			}
			if (!string.IsNullOrEmpty(state.EvenPageHeader))
			{
				InsertHeaderFooter(state.EvenPageHeader, document, new HeaderFooterType[] { HeaderFooterType.HeaderEven });
			}
			if (!string.IsNullOrEmpty(state.FirstPageFooter))
			{
				InsertHeaderFooter(state.FirstPageFooter, document, new HeaderFooterType[] { HeaderFooterType.FooterFirst });
			}
			if (!string.IsNullOrEmpty(state.FollowOnFooter))
			{
				InsertHeaderFooter(state.FollowOnFooter, document, new HeaderFooterType[] { HeaderFooterType.FooterEven, HeaderFooterType.FooterPrimary });
			}
			if (!string.IsNullOrEmpty(state.OddPageFooter))
			{
				InsertHeaderFooter(state.OddPageFooter, document, new HeaderFooterType[] { HeaderFooterType.FooterPrimary });
			}
			if (!string.IsNullOrEmpty(state.EvenPageFooter))
			{
				InsertHeaderFooter(state.EvenPageFooter, document, new HeaderFooterType[] { HeaderFooterType.FooterEven });
			}

			// Files are deleted only after all inserts, since one temp file can sit in both a
			// header slot and a footer slot. The result is true whenever any slot was set, even if
			// its file held no matching header or footer. The slots themselves are left set.
			bool hasInsertedHeader = false;

			if (!string.IsNullOrEmpty(state.Header))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.Header);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.FirstPageHeader))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.FirstPageHeader);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.FollowOnHeader))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.FollowOnHeader);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.OddPageHeader))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.OddPageHeader);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.EvenPageHeader))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.EvenPageHeader);
				hasInsertedHeader = true;
			}

			if (!string.IsNullOrEmpty(state.Footer))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.Footer);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.FirstPageFooter))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.FirstPageFooter);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.FollowOnFooter))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.FollowOnFooter);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.OddPageFooter))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.OddPageFooter);
				hasInsertedHeader = true;
			}
			if (!string.IsNullOrEmpty(state.EvenPageFooter))
			{
				CMS.Business.Doc.FileSystemLayer.DeleteIfExists(state.EvenPageFooter);
				hasInsertedHeader = true;
			}

			return hasInsertedHeader;
		}

		private static void InsertHeaderFooter(string filename, Document document, HeaderFooterType[] types)
		{
			// OpenDocument may change filename through ref. Nodes are imported using the target
			// document's styles.
			Document importsDocument = CMS.Business.Tag.Language.TagDocument.OpenDocument(ref filename);
			NodeImporter nodeImporter = new NodeImporter(importsDocument, document, ImportFormatMode.UseDestinationStyles);

			// Records which types were written to each target section, so the first-page flag can
			// be set at the end.
			Dictionary<Section, List<HeaderFooterType>> dic = new Dictionary<Section, List<HeaderFooterType>>();

			// Every source section is applied to every target section, so when several source
			// sections carry the same type, the last one wins.
			foreach (Section importsSection in importsDocument.Sections)
			{
				foreach (HeaderFooterType hFType in types)
				{
					#region
					HeaderFooter importsHeader = GetHeaderFooter(hFType, importsSection);

					// A source section without this type leaves the target's existing header or
					// footer untouched.
					if (importsHeader == null)
						continue;

					foreach (Section section in document.Sections)
					{
						HeaderFooter currentHeader = GetHeaderFooter(hFType, section);
								
						if (currentHeader == null)
						{
							// src hdr ftr但ターゲットになるページにない場合新規に作る
							currentHeader = new HeaderFooter(section.Document, hFType);
							section.HeadersFooters.Add(currentHeader);
						}

						// Existing content is removed, so the imported header or footer replaces
						// it rather than adding to it.
						currentHeader.ChildNodes.Clear();
							
						foreach (Node child in importsHeader)
						{
							Node destinationChild = null;
							// If importing a node throws, the first child node of the source
							// document whose text equals the failed node's text is appended
							// instead. Nothing is appended when none matches.
							try
							{
								destinationChild = nodeImporter.ImportNode(child, true);
							}
							catch
							{
								// For inline tags (which are separate runs).
								destinationChild = importsDocument.ChildNodes.Cast<Node>().FirstOrDefault(n => n.GetText() == child.GetText());
							}

							if (destinationChild != null) currentHeader.AppendChild(destinationChild);
						}

						if (!dic.ContainsKey(section))
						{
							dic[section] = new List<HeaderFooterType>();
						}
						dic[section].Add(currentHeader.HeaderFooterType);

						// 用紙サイズが異なる場合にはPageSetupをコピーしなおす必要がある
						section.PageSetup.LeftMargin = importsSection.PageSetup.LeftMargin;
						section.PageSetup.RightMargin = importsSection.PageSetup.RightMargin;
						// Left and right margins were copied above from the source section. This
						// switch copies the top margin for header types and the bottom margin for
						// footer types.
						switch (hFType)
						{
							//Header と Footerは分ける
							case HeaderFooterType.HeaderPrimary:
							case HeaderFooterType.HeaderEven:
							case HeaderFooterType.HeaderFirst:
								{
									section.PageSetup.TopMargin = importsSection.PageSetup.TopMargin;
									break;
								}
							case HeaderFooterType.FooterPrimary:
							case HeaderFooterType.FooterEven:
							case HeaderFooterType.FooterFirst:
								{
									section.PageSetup.BottomMargin = importsSection.PageSetup.BottomMargin;
									break;
								}
						}
					}

					#endregion
				}
			}

			// Switches on the different-first-page setting for each section that received a
			// first-page header or footer.
			foreach (Section section in dic.Keys)
			{
				if (dic[section].Contains(HeaderFooterType.HeaderFirst) || dic[section].Contains(HeaderFooterType.FooterFirst))
				{
					section.PageSetup.DifferentFirstPageHeaderFooter = true;
				}
			}
		}

		/// <summary>
		/// Returns the first header or footer of the given type in the section, or null when the
		/// section is null or has none.
		/// </summary>
		private static HeaderFooter GetHeaderFooter(HeaderFooterType hfType, Section section)
		{
			if (section == null) return null;
			foreach (HeaderFooter header in section.HeadersFooters)
			{
				if (header.HeaderFooterType == hfType)
				{
					return header;
				}
			}
			return null;
		}

		/// <summary>
		/// Removes the section's header or footer of the given type if one exists; otherwise does
		/// nothing.
		/// </summary>
		private static void ClearHeaderFooter(HeaderFooterType type, Section section)
		{
			HeaderFooter header = GetHeaderFooter(type, section);

			if (header != null)
			{
				header.Remove();
			}
		}
		#endregion
	}
}
