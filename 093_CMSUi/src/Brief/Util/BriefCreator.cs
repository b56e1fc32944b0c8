/*
 * Builds a brief on the client. It converts the replacement values to strings and picks a Word or
 * PDF bundle builder, then adds the header, an optional introduction, each booklet section and
 * document, and an optional appendix. It then replaces tags, saves the file and describes it with
 * a new document record that is not yet imported. Each source is looked up and downloaded one at a
 * time, and a failed lookup skips that entry rather than aborting. Progress goes through the
 * callback given to the constructor, and a null callback disables it. Failures become a null
 * result plus an error list.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CMS.Business;
using CMS.Business.Booklet;
using CMS.Business.Brief;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Doc.Impl;
using CMS.Business.Doc.Transfer;
using CMS.Business.Exceptions;
using CMS.Business.Security;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Config;
using CMS.Ui.Doc;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;

namespace CMS.Ui.Brief.Util
{
	public class BriefCreator : ICreateBooklet
	{
        /// <summary>
        /// These are static, so each construction rereads the orientation and crop settings, and
        /// every instance shares the values read most recently.
        /// </summary>
        private static BriefLayoutConfiguration briefLayout;
        private static BriefCropConfiguration briefCrop;

        IProgressCallback _progress = null;
        public BriefCreator(IProgressCallback progress)
        {
            _progress = progress;

            briefLayout = new BriefLayoutConfiguration(CMSConfigurationSettings.AppSettings["cms.booklet.orientation"]);
            briefCrop = new BriefCropConfiguration(CMSConfigurationSettings.AppSettings["cms.booklet.crop"]);
        }

        /// <summary>
        /// Preconditions: replacements must be non-null, with string keys and non-null values,
        /// because the conversion runs outside the try block. A cancellation returns null with an
        /// empty error list; any other exception returns null with that exception's message as the
        /// only error.
        /// </summary>
        public IDocumentInfo CreateBriefDocument(string bookletName, IBooklet booklet, List<IBookletContent> bookletContents, IDDInfoDescriptor infoDes, IDocumentInfo template, Hashtable replacements, int folderId, BookletConfig bookConfig, BookletFormat bookFormat, IUserInfo userInfo, ref string saveLocation, out string[] errorList)
        {
            errorList = new string[0];
            ArrayList ErrorList = new ArrayList();
            
            long timeFix = System.DateTime.Now.Ticks;

			// replacements Ts must be strings otherwise remoting Hashtable serialization fails, so convert objects to strings
            Dictionary<string, string> replaceHash = new Dictionary<string, string>(replacements.Count);
			foreach(string key in replacements.Keys)
			{
				replaceHash.Add(key, replacements[key].ToString());
			}

            // Create the local book builder
            IBundleBuilder briefBuilder;
            // Every format other than PDF uses the Word builder.
            if (bookFormat != BookletFormat.PDF) 
                briefBuilder = new WordBundleBuilder();
            else 
                briefBuilder = new PdfBundleBuilder();

            briefBuilder.BookletContents = bookletContents;
            briefBuilder.Config = bookConfig;
            // Only Word builds get a template. It is empty when a table-of-contents template is
            // configured, and otherwise it is the initial bundle template downloaded from the
            // server.
            if (bookFormat != BookletFormat.PDF) 
                briefBuilder.Template = bookConfig.TableOfContentsTemplate != null ? string.Empty : GetInitialBundleTemplate();
            briefBuilder.Replacements = replaceHash;

            try
            {
                briefBuilder.AddHeader(booklet, bookConfig.CoverPageTemplate != null ? bookConfig.CoverPageTemplate.Name : string.Empty, bookConfig.TableOfContents);
                if (bookConfig.Introduction)
                    briefBuilder.AddIntroduction();

                // Generate Brief
                GenerateBrief(booklet, bookletContents, briefBuilder, bookConfig, ref ErrorList, _progress);

                if (bookConfig.Appendix)
                {
                    IncrementProgressBar(_progress, "Adding Appendix page...");
                    briefBuilder.AddAppendix();
                }

                IncrementProgressBar(_progress, "Replacing document tags...");
                // Tag replacement receives the original Hashtable, not the string dictionary
                // passed to the builder earlier.
                briefBuilder.FormatBriefDocument(booklet, replacements);

                IncrementProgressBar(_progress, "Refreshing table of contents...");
                // The file is saved only after all content and tag replacement are done, so the
                // size read from disk matches the finished brief.
                IDocumentInfo briefDocumentInfo = SaveBriefDocument(saveLocation, bookletName, briefBuilder, infoDes, folderId);

                IncrementProgressBar(_progress, "Refreshing table of contents...");
                // Warnings from GenerateBrief are copied out only here, after a successful save.
                // If an exception occurs earlier, the caller receives only the exception message.
                errorList = (string[])ErrorList.ToArray(typeof(string));

                if (CMSLogger.Logger.IsDebugEnabled)
                {
                    CMSLogger.Logger.Debug(string.Format("Booklet creation took {0} for document - {1}", TimeSpan.FromTicks(System.DateTime.Now.Ticks - timeFix), briefDocumentInfo.Name));
                }
                return briefDocumentInfo;
            }
            catch (UserCancelledException)
            {
                return null;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                errorList = new string[] { e.Message };
                return null;
            }
        }

        /// <summary>
        /// Both the text and the one-step increment are skipped when no callback was supplied.
        /// </summary>
        private void IncrementProgressBar(IProgressCallback progressCallback, string text)
        {
            if (progressCallback != null)
            {
                progressCallback.SetText(text);
                progressCallback.Increment(1);
            }
        }

        /// <summary>
        /// The builder writes the file first. The record is then filled from it: the name uses the
        /// stem of briefName with the extension of the saved file, so "Bundle.docx" saved as
        /// "x.pdf" becomes "Bundle.pdf". The size is the file's length on disk.
        /// </summary>
        private IDocumentInfo SaveBriefDocument(string briefLocation, string briefName, IBundleBuilder builder, IDDInfoDescriptor infoDes, int folderId)
        {
            builder.Save(briefLocation);

            IDocumentInfo briefDocumentInfo = new DocumentInfo(null, true);

            // setup from dyn instance document info
            briefDocumentInfo.Name = string.Format("{0}{1}", FileSystemLayer.GetFileNameWithoutExtension(briefName), FileSystemLayer.GetExtension(briefLocation));
            briefDocumentInfo.FolderID = folderId;
            briefDocumentInfo.InfoID = infoDes.ID;

            briefDocumentInfo.FSID = ClientDocumentHelper.GetFsId(infoDes.ID);
            briefDocumentInfo.Created = DateTimeUtil.CurrentUtcTime;
            briefDocumentInfo.Modified = DateTimeUtil.CurrentUtcTime;

            System.IO.FileInfo briefDocumentFileInfo = new System.IO.FileInfo(briefLocation);
            briefDocumentInfo.Size = briefDocumentFileInfo.Length;

            return briefDocumentInfo;
        }

        private string GetInitialBundleTemplate()
        {
            // A null server location means there is no template, so an empty string is returned.
            string serverRelativeLocation = BookletMgmtSessionSingleton.Instance.GetBookletTemplate();
            if (serverRelativeLocation == null)
                return string.Empty;

            // We need to download the file from the server
            string tempLocation = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), FileSystemLayer.GetFileName(serverRelativeLocation));

            FileTransferClient transferClient = new FileTransferClient(false);
            transferClient.Download(tempLocation, serverRelativeLocation, null);
            CMSLogger.Logger.Debug(System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." + System.Reflection.MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");
            
            // If the file is still missing after the download, an empty string is returned instead
            // of a path that does not exist.
            if (!System.IO.File.Exists(tempLocation))
                return string.Empty;

            return tempLocation;
        }

        /// <summary>
        /// Walks the contents in list order and adds each one to the builder. Failed lookups are
        /// skipped; for sections and documents they are also added to warnings.
        /// </summary>
        private void GenerateBrief(IBooklet booklet, List<IBookletContent> nodes, IBundleBuilder builder, BookletConfig bookConfig, ref ArrayList warnings, IProgressCallback progressCallback)
        {
            Dictionary<IBookletContent, string> nodeNumbers = new Dictionary<IBookletContent, string>();
            if (bookConfig.UseSectionNumbering)
            {
                // Work out the offset, intro and or cover page count.
                // This is only required for the hard coded template for word. for PDF this will be reflected in the layout of the table of contents
                int offset = 1; // cover page is always used with the hard coded template.
                if (bookConfig.Introduction)
                    offset++;

                nodeNumbers = BookletContentWrapper.GenerateHeaderNumbering(nodes, offset);

            }

            foreach (IBookletContent bookletContent in nodes)
            {
                if (bookletContent.Type == BookletContentType.Section)
                {
                    string downloaded = null;
                    // A section's own document is used for any DocId other than -1 and -2.
                    // Otherwise the booklet's separator sheet is used when one is set and DocId is
                    // not -2. In all remaining cases the section is added with a null downloaded
                    // path.
                    if (bookletContent.DocId != -1 && bookletContent.DocId != -2)
                    {
                        //download the document from server to bring in its source document to report.
                        IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(bookletContent.DocId, null);
                        if (document == null)
                        {
                            CMSLogger.Logger.Error("Failed to lookup brief section document-" + bookletContent.DocId);
                            // A lookup failure skips this entry. It is added to warnings, and the
                            // bundle is built without it.
                            warnings.Add("Failed to lookup brief section document-" + bookletContent.DocId);
                            continue;
                        }

                        downloaded = DocumentController.DownloadDocument(document, progressCallback);
                    }
                    else if (booklet.SeperatorSheetId != -1 && bookletContent.DocId != -2)
                    {
                        //download the separator sheet from server to bring in its source document to report.
                        IDocumentInfo sepDocInfo = DocumentMgmtSessionSingleton.MasterSession.GetDocument(booklet.SeperatorSheetId, null);
                        if (sepDocInfo == null)
                        {
                            CMSLogger.Logger.Error("Failed to lookup brief separator document-" + bookletContent.DocId);
                            // A separator lookup failure is only logged, not added to warnings,
                            // and the section is skipped.
                            continue;
                        }

                        downloaded = DocumentController.DownloadDocument(sepDocInfo, progressCallback);
                    }

                    string tempHeaderLevelValue = string.Empty;
                    // Sections with no number, including every section when numbering is off, get
                    // an empty header value.
                    if (nodeNumbers.ContainsKey(bookletContent))
                    {
                        tempHeaderLevelValue = nodeNumbers[bookletContent];
                    }
                    builder.AddSection(bookletContent, downloaded, tempHeaderLevelValue);
                }
                else if (bookletContent.Type == BookletContentType.Document)
                {
                    //download the document from server to bring in its source document to report.
                    IDocumentInfo document = DocumentMgmtSessionSingleton.MasterSession.GetDocument(bookletContent.DocId, null);
                    if (document == null)
                    {
                        CMSLogger.Logger.Error("Failed to lookup brief document-" + bookletContent.DocId);
                        warnings.Add("Failed to lookup brief document-" + bookletContent.DocId);
                        continue;
                    }
                    string downloaded = DocumentController.DownloadDocument(document, progressCallback);
                    builder.AddDocument(bookletContent, document, downloaded);
                }
            }
        }

    }
}
