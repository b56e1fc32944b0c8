/*
 * Lets a user pick a Word or Excel document as a cover sheet, work on a temporary copy of it, and
 * fill that copy's tags with values. CreateCoverSheetDocument shows the selection dialog and
 * passes the chosen document to GetCoverSheetDocument. That method downloads the document and
 * copies it to a temp file with the same extension. ReplaceCoverSheetTags then writes tag and
 * context values into that temp file in place. Each step logs its failures and reports them
 * through its return value instead of throwing.
 */
namespace CMS.Ui.CoverSheets
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using System.Windows.Forms;
    using System.Reflection;

    using CMS.Business.Diary;
    using CMS.Business.Doc;
    using CMS.Business.Domain;
    using CMS.Business.Exceptions;
    using CMS.Business.Security;
	using CMS.Business.Util;
    using CMS.Business.Word;
    using CMS.Business.Tag;
    using CMS.Ui.Forms;
    using CMS.Ui.Forms.Util;
    using CMS.Tag;
	using CMS.Ui.Util;


    using Aspose.Cells;
    using Aspose.Words;

    using CMS.Business.DataDriven;
    using CMS.Business.Doc.Impl;

    public class CoverSheetController
    {
        /// <summary>
        /// Only Word and Excel documents count as cover sheets; every other DocumentType returns
        /// false.
        /// </summary>
        public static bool IsSupportedCoverSheetDoc(string docLocation) 
        {
            DocumentType docType = DocumentHelper.GetDocumentType(docLocation);
            switch (docType)
            {
                case DocumentType.WORD:
                case DocumentType.EXCEL:
                    return true;
            }
            return false;
        }

        public static IDocumentInfo CreateCoverSheetDocument(IDDInfoDescriptor infoDes, out bool userCancelled, out string location, out string name)
        {
            IDocumentInfo documentInfo = null;
            // No document is preselected here, so the dialog opens empty; the result is null on
            // failure and also when the user picks nothing.
            CreateCoverSheetDocument(infoDes, out userCancelled, out location, out name, ref documentInfo);

            return documentInfo;
        }

        public static bool CreateCoverSheetDocument(IDDInfoDescriptor infoDes, out bool userCancelled, out string location, out string name, ref IDocumentInfo documentInfo)
        {
            userCancelled = false;
            location = string.Empty;
            name = string.Empty;

            try
            {
                DocumentSelectionForm form = new DocumentSelectionForm(infoDes, true, true, false);
                form.StartPosition = FormStartPosition.CenterScreen;
                if (documentInfo != null)
                {
                    form.SelectedDocument = documentInfo;
                }
                // Any dialog result other than OK counts as a cancel, and the method returns true
                // so callers can tell a cancel apart from a failure, which returns false.
                if (form.ShowDialog() != DialogResult.OK)
                {
                    userCancelled = true;
                    return true;
                }

                documentInfo = form.SelectedDocument;
                if (documentInfo == null)
                {
                    // OK was pressed without a selection, so location and name stay empty strings.
                    return false;
                }

                // This can be null, because GetCoverSheetDocument returns null when the download
                // fails or is cancelled; the method still returns true.
                location = GetCoverSheetDocument(documentInfo);
                name = documentInfo.Name;

                return true;
            }
            catch (Exception exp)
            {
                CMSLogger.Logger.Error("It was not possible to create the cover sheet DocumentInfo", exp);
                return false;
            }
        }

        public static string GetCoverSheetDocument(IDocumentInfo documentInfo)
        {
            string outputLocation = null;
            try
            {
                string coverSheetLocation;
                coverSheetLocation = Ui.Doc.Controller.DocumentController.DownloadDocument(documentInfo, null);

                //-- now copy to a temp file
                string tempLocation = FileSystemLayer.GetTempFileName(Path.GetExtension(documentInfo.Name));
                // Keeping the original extension lets ReplaceCoverSheetTags pick the right format,
                // and edits go to this copy instead of the downloaded file.
                FileSystemLayer.FileCopy(coverSheetLocation, tempLocation);

                CMSLogger.Logger.Debug(MethodInfo.GetCurrentMethod().ReflectedType.Name + "." + MethodInfo.GetCurrentMethod().Name + " - Created temp file '" + tempLocation + "'");

                outputLocation = tempLocation;
            }
            catch (UserCancelledException)
            {
                // A cancelled download yields null without logging an error.
                return null;
            }
            catch (Exception exp)
            {
				CMSLogger.Logger.Error(exp); 
				return null;
            }

            return outputLocation;
        }

        public static void ReplaceCoverSheetTags(String coverSheetLocation, IDocumentInfo docInfo, IInfo contextObj)
        {
            try
            {
                // Tags are stored against the document's descriptor ID, so the session is resolved
                // first to look them up.
                ITagMgmtSession tagMgmt = (ITagMgmtSession)SessionResolver.Resolve(typeof(ITagMgmtSession), "TagMgmtSession");
				IDocumentInfoDescriptor docInfoDes = new DocumentInfoDescriptor(docInfo);
				IList<ITag> tags = tagMgmt.GetTags(docInfoDes.ID);

				TextReplacementObject textObj = new TextReplacementObject();
                // Values from the context object go in first, and the document's own tags are
                // added after them.
                if (contextObj != null)
                {
                    textObj.Merge(TextReplacementUtil.GetTextReplacementObject(contextObj));
                }
          
                int replaceCount = 0;

                foreach (ITag tag in tags)
                {
                    // Spaces are stripped from tag names, so a tag "Client Name" is matched as
                    // "ClientName".
                    textObj.Add(new TextReplacement(
                        InfoLite.Instance(contextObj),
                        tag.Name.Replace(" ", String.Empty),
                        tag.Value));
                }

				TextReplacementList textReplacements = textObj.Simple;

                string ext = Path.GetExtension(coverSheetLocation);
                // The extension match is exact and case-sensitive, so for example ".DOC" or
                // ".xlsx" falls through and the file is left unchanged.
                switch (ext)
                {
                    case ".dot":
                    case ".doc":
                    case ".docx":
                    case ".dotx":
                        Aspose.Words.Document outputDoc = new Aspose.Words.Document(coverSheetLocation);
                        replaceCount = AsposeWordHelper.Instance.ReplaceTags(outputDoc, textReplacements.ToDictionary);
                        // The file is saved only when at least one tag was replaced, so a file
                        // with no matching tags is not rewritten.
                        if (replaceCount > 0)
                        {
                            outputDoc.Save(coverSheetLocation);
                        }
                        break;
                    case ".xls":
                    case ".xlt":
                        Workbook wb = new Workbook(coverSheetLocation);
                        replaceCount = AsposeCellHelper.Instance.ReplaceTags(wb, textReplacements.ToDictionary);
                        if (replaceCount > 0)
                        {
                            wb.Save(coverSheetLocation);
                        }
                        break;
                }
            }
            catch(Exception ex)
            {
				// Errors are logged as warnings and swallowed, so the caller gets no signal and
				// the file may keep its unreplaced tags.
				CMSLogger.Logger.Warn("Failed to replace tags for cover sheet for document", ex);
            }
        }
    }
}
