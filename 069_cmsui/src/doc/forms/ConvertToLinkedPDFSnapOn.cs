/*
 * Tools snap-in that turns a checked-in document into a linked PDF. IsSupported decides whether
 * the command applies: the object must be a document whose name matches one of the listed types
 * and is not already a linked PDF. Invoke fetches the work-area copy if needed, converts it to a
 * temporary PDF and imports that as a linked document. It then announces the changed document and
 * opens it. Every exit path deletes the temporary file and restores the cursor.
 */
using System;
using System.Reflection;

using CMS.Business.Doc;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Ui.SnapIn;
using CMS.Ui.Doc.Controller;
using CMS.Ui.Util;
using CMS.Archive;
using CMS.Ui.Notification;
using CMS.Business.Notification;
using CMS.Ui.Forms.Doc;
using System.Windows.Forms;

namespace CMS.Ui.Doc.Forms
{
    public class ConvertToLinkedPDFSnapOn : ISnapIn
    {

        #region ISnapIn Members

        public string Product { get { return "Tools"; } }

        public string Title { get { return "Convert to linked PDF..."; } }


        public int Group
        {
            get { return 1; }
        }

        public int Importance
        {
            get { return 2; }
        }

        public string IconName { get { return string.Empty; } }




        public bool IsSupported(object obj, IUserInfo userInfo)
        {
            if (!(obj is IDocumentInfo))
            {
                return false;
            }

            IDocumentInfo documentInfo = obj as IDocumentInfo;
            // Type checks go by the document's name only.
            bool isSupportedType = DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.MICROSOFTOFFICE) ||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.DOCUMENT) ||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.M2) ||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.HTML) ||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.TEXT) ||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.IMAGE) ||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.WEBARCHIVE)||
                                    DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.DAT)
                    ;

            bool isLinked = DocumentTypeManager.Instance.IsDocumentType(documentInfo.Name, DocumentExtension.PDFLINKED);

            // A linked PDF is rejected even if its name also matches one of the types above.
            return isSupportedType && !isLinked;
        }

        public bool Invoke(ref object obj, IUserInfo userInfo, out string msg)
        {
            // The temp name is taken before the try, so the finally block can delete it on every
            // path, including the early checked-out return.
            string tempPDF = FileSystemLayer.GetTempFileName(".pdf");
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                IDocumentInfo documentInfo = (obj as IDocumentInfo);

                // The code treats Owner -1 as checked in; any other value returns false with a
                // message asking for check-in.
                if (documentInfo.Owner != -1)
                {
                    msg = "Please ensure the document is checked in before converting.";
                    return false;
                }

                string original = DocPathFormatter.MakeWorkareaLocation(documentInfo);
                // Conversion reads the work-area copy, so it is downloaded first when missing.
                if (!FileSystemLayer.FileExists(original))
                    DocumentController.DownloadDocument(documentInfo, null);

				
				bool converted = Utility.Aspose.AsposePdfHelper.Instance.GeneratePDFFromFile(original, tempPDF);
				CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + tempPDF + "'");

				// A false result from the converter becomes an exception, so it reaches the same
				// catch, log entry and generic message as any other failure.
				if (!converted)
                    throw new Exception("Conversion failed");
                // Linking PDF

                
                documentInfo = DocumentController.ImportLinked(documentInfo, FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name) + ".pdf", tempPDF, null);

                // The linked import is named from the original's base name plus .pdf, so
                // Report.docx becomes Report.pdf. The document that ImportLinked returns is the
                // one this notification carries and the one that gets opened.
                EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.DOCUMENT,
                                                NotificationType.RESETOBJECT,
                                                documentInfo));

                DocumentOpenHelper.OpenDocument(documentInfo);

                msg = string.Empty;
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                msg = "Failed to convert document to PDF";
                return false;
            }
            finally
            {
                FileSystemLayer.TryDeleteIfExists(tempPDF);
                Cursor.Current = Cursors.Default;
            }


        }



        #endregion
    }
}
