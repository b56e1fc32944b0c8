/*
 * Drives a mail client through the GWCommander COM object, created from a fixed CLSID, by passing
 * text commands to Execute. The err output of each command is filled but not inspected. The first
 * SendMail only opens a new mail with a recipient and an empty body. The second SendMail also
 * downloads each document through DocumentController, optionally converts it to PDF or encrypts an
 * existing PDF with AsposePdfHelper, and attaches the result. It deletes the temporary copies it
 * created at the end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Runtime.InteropServices;
using GroupWiseCommander;

using CMS.Archive;
using CMS.Business.Configuration;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Util;

using CMS.Ui.Doc.Controller;
using CMS.Ui.Desktop;
using CMS.Ui.Util;

using CMS.Utility.Aspose;

namespace CMS.Ui.Forms
{
    public class GroupwiseEmailManager
    {
        public static readonly string GROUPWISE_EMAIL_ENABLED = "cms.sendmailwithgroupwise";

        /// <summary>
        /// Uses only the first recipient; any further entries are ignored, and an empty array puts
        /// an empty string into the recipient command.
        /// </summary>
        public void SendMail(string[] recipients)
        {            
            string body = string.Empty;
            
            string newMailCommand = "NewMail()";
            string addRecipientCommand1 = recipients.Length == 0 ? string.Empty : recipients[0];
            string addRecipientCommand = "ItemSetText(\"X00\";0;\"" + addRecipientCommand1  + "\")";
            string setMailBody = "ItemSetText(\"X00\";10;\"" + body + "\")";

            
            string err = string.Empty;
            // The object is created from its CLSID, so the matching COM component must be
            // registered on the machine. NewMail is executed before the ItemSetText commands.
            GWCommander gwComm = (GWCommander)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("514D4088-5AED-11CF-A6B0-00608C85AA11")));
            gwComm.Execute(newMailCommand, out err);

            gwComm.Execute(addRecipientCommand, out err);
            gwComm.Execute(setMailBody, out err);

        }


        /// <summary>
        ///     Sends an email using Groupwise for documents in the given list
        ///     printed to PDF and attached to the email.
        /// </summary>
        /// <param name="infoDes">a reference to the object that's attached to the document list</param>
        /// <param name="documents">an array of documents to attach</param>
        /// <returns>always <c>true</c></returns>
        public bool SendMail(IDDInfoDescriptor infoDes, List<IDocumentInfo> documents, bool convertToPdf, string emailSubject, bool encryptPdfs, string[] recipients)
        {
            // Collects the temp files made by conversion or encryption so the finally block can
            // delete them.
            List<string> files = new List<string>();

            try
            {
                bool convertedToPdf = false;
                string err = "";
                string addAttachment = "";
                string addFile = "";
                string deleteFile = "";

                string body = "";

                string newMailCommand = "NewMail()";
                // As in the other overload, only recipients[0] is used.
                string addRecipientCommand1 = recipients.Length == 0 ? string.Empty : recipients[0];
                string addRecipientCommand = "ItemSetText(\"X00\";0;\"" + addRecipientCommand1 + "\")";
                string setMailBody = "ItemSetText(\"X00\";10;\"" + body + "\")";

                string setSubject = string.Empty;
                string deleteAllAttachments = string.Empty;

                GWCommander gwComm = (GWCommander)System.Activator.CreateInstance(System.Runtime.InteropServices.Marshal.GetTypeFromCLSID(new Guid("514D4088-5AED-11CF-A6B0-00608C85AA11")));
                Console.WriteLine(addRecipientCommand);
                gwComm.Execute(newMailCommand, out err);

                gwComm.Execute(addRecipientCommand, out err);
                if (!string.IsNullOrEmpty(deleteAllAttachments))
                {
                    gwComm.Execute(deleteAllAttachments, out err);
                }
                gwComm.Execute(setMailBody, out err);

                // Each document is downloaded once and attached once.
                foreach (IDocumentInfo doc in documents)
                {
                    // Holds a single path: the one DownloadDocument returns for this document.
                    ArrayList downloadedFilePath = new ArrayList();

                    downloadedFilePath.Add(DocumentController.DownloadDocument(doc, null));

                    foreach (string fileName in downloadedFilePath)
                    {

                        StringBuilder newFileName = new StringBuilder();
                        // Converts only when conversion is requested and the document type manager
                        // reports ConvertToPdf as supported for this file. If generation fails,
                        // nothing is added and the download itself is attached.
                        if (convertToPdf && DocumentTypeManager.Instance.IsActionSupported(DocumentAction.ConvertToPdf, fileName))
                        {
                            convertedToPdf = true;
                            
                            string pdfTempFileName = AsposePdfHelper.Instance.GetTempFilename(fileName);
                            if (AsposePdfHelper.Instance.GeneratePDFFromFile(fileName, pdfTempFileName))
                            {
                                CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + pdfTempFileName + "'");
                                files.Add(pdfTempFileName);
                                newFileName.Append(pdfTempFileName);
                            }
                        }
                        // The extension test looks at the downloaded file, not a converted copy,
                        // and ignores case, so an original .PDF is encrypted when encryptPdfs is
                        // set.
                        if (string.Compare(FileSystemLayer.GetExtension(fileName), ".pdf", true) == 0 && encryptPdfs)
                        {
                            string lockFileName = AsposePdfHelper.Instance.EncryptPdf(fileName, null, "");

                            CMSLogger.Logger.Debug(MethodBase.GetCurrentMethod().ReflectedType.Name + "." + MethodBase.GetCurrentMethod().Name + " - Created temp file '" + fileName + "'");
                            newFileName.Append(lockFileName);
                            files.Add(lockFileName);
                        }

                        // An empty download path attaches nothing for that document.
                        if (string.IsNullOrEmpty(fileName) == false)
                        {
                            // downloadedFilePath has one entry, so each document sends one
                            // subject, one AttachmentAdd and one ItemAttachmentAdd. The subject is
                            // reset each time, so with three documents it ends as Re: plus the
                            // third document's name.
                            foreach (string fileToAttach in downloadedFilePath)
                            {
                                // The converted or encrypted copy made for this file, if any,
                                // is attached in place of the download.
                                if (newFileName.Length == 0)
                                {
                                    setSubject = "ItemSetText(\"X00\";9;\"Re:" + doc.Name + "\")";
                                    addAttachment = "AttachmentAdd(\"" + fileToAttach + "\")";
                                    addFile = "ItemAttachmentAdd(\"X00\";114;\"ATTACHMAN\")";
                                }
                                else
                                {
                                    setSubject = "ItemSetText(\"X00\";9;\"Re:" + doc.Name + "\")";
                                    addAttachment = "AttachmentAdd(\"" + newFileName.ToString() + "\")";
                                    addFile = "ItemAttachmentAdd(\"X00\";114;\"ATTACHMAN\")";
                                }

                                gwComm.Execute(setSubject, out err);
                                gwComm.Execute(addAttachment, out err);
                                gwComm.Execute(addFile, out err);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Errors are logged and not rethrown; the method returns true regardless.
                CMSLogger.Logger.Error(exc);
            }
            finally
            {
                // Runs after all commands have executed, and whether or not an exception occurred.
                foreach (string file in files)
                {
                    FileSystemLayer.TryDeleteIfExists(file);
                }
            }
            return true;
        }
    }
}
