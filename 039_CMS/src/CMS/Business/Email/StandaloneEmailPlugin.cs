/*
 * Sends email directly over SMTP using System.Net.Mail, with server settings read lazily from
 * configuration. SendEmail defaults the sender to the configured username and validates both
 * addresses. It then copies each document's archived file to a uniquely named temp file via
 * ToAttachmentTemp, attaches those copies and sends the message. Failures are logged and returned
 * as an unsuccessful response, and the temp copies are deleted in the finally block whether or not
 * sending worked.
 */
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Doc;
using System;
using CMS.Config;
using System.Net.Mail;
using System.Collections.Generic;
using System.IO;


namespace CMS.Business.Email
{
    public class StandaloneEmailPlugin : IEmailPlugin
    {
        /// <summary>
        /// Upper bound on the temp attachment file name length, extension included.
        /// </summary>
        private static readonly int MAX_FILENAME = 95;

        private string smtpHost = string.Empty;
        private int? smtpport = null;
        private string username = string.Empty;
        private string password = string.Empty;
        private bool? enableSSL = null;

        public Type PluginInstance
        {
            get { return typeof(StandaloneEmailPlugin); }
        }

        /// <summary>
        /// An empty string doubles as the not-loaded marker, so configuration is read again on each
        /// access while the host stays empty.
        /// </summary>
        public string SmtpHost
        {
            get
            {
                if (smtpHost == string.Empty)
                {
                    smtpHost = CMSConfigurationSettings.GetConfigString("cms.workflow.email.smtphost", string.Empty);
                }

                return smtpHost;
            }
        }

        /// <summary>
        /// The nullable caches mean port and SSL settings are read once; the port defaults to 25
        /// and SSL to off.
        /// </summary>
        public int SmtpPort
        {
            get
            {
                if (!smtpport.HasValue)
                {
                    smtpport = CMSConfigurationSettings.GetConfigInt("cms.workflow.email.port", 25);
                }

                return smtpport.Value;
            }
        }

        public string Username
        {
            get
            {
                // Like the host, an empty username or password is looked up again on every access.
                if (string.IsNullOrEmpty(username))
                {
                    username = CMSConfigurationSettings.GetConfigString("cms.workflow.email.username", string.Empty);
                }

                return username;
            }
        }

        public string Password
        {
            get
            {
                if (string.IsNullOrEmpty(password))
                {
                    password = CMSConfigurationSettings.GetConfigString("cms.workflow.email.password", string.Empty);
                }

                return password;
            }
        }

        public bool EnableSSL
        {
            get
            {
                if (!enableSSL.HasValue)
                {
                    enableSSL = CMSConfigurationSettings.GetConfigBoolean("cms.workflow.email.enablessl", false);
                }

                return enableSSL.Value;
            }
        }

        public EmailSendResponse SendEmail(EmailPluginArgs args)
        {
            //Fill from if needed
            if (string.IsNullOrEmpty(args.From))
                args.From = Username;

            // An empty From after the default makes the MailAddress check below throw, which the
            // catch turns into a failed response.
            if (string.IsNullOrEmpty(args.To))
            {
                string message =
                    string.Format(
                        "Valid to address must be provided in order to send email '{0}', '{1}'.",
                        args.From, args.To);
                CMSLogger.Logger.Error(message);

                return new EmailSendResponse() { Result = false, Message = message };
            }

            // Declared outside the try so the finally block can delete every temp copy made before
            // any failure.
            List<string> attachmentsToRemove = new List<string>();
            try
            {
                //Validating the addresses. This method will throw format exception if invalid
                MailAddress fromAddress = new MailAddress(args.From);
                MailAddress toAddress = new MailAddress(args.To);

                using (MailMessage message = new MailMessage(args.From, args.To))
                {
                message.Subject = args.Subject;
                message.Body = args.Message;
                message.IsBodyHtml = args.IsMessageHTML;

                if (args.Attachments != null)
                {
                    //Adds it to attatchments
                    foreach (IDocumentInfo documentInfo in args.Attachments)
                    {
                        // Attachments are read from the archived version of each document.
                        // Documents whose archive file is missing are skipped silently rather than
                        // failing the send.
                        var archiveLocation = ServerDocumentHelper.GetArchiveLocation(documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version);

                        if (!FileSystemLayer.FileExists(archiveLocation))
                        {
                            continue;
                        }

                        var attachmentTemp = ToAttachmentTemp(documentInfo, archiveLocation);
                        attachmentsToRemove.Add(attachmentTemp);
                        message.Attachments.Add(new Attachment(attachmentTemp));
                    }
                }

                using (SmtpClient smtpClient = new SmtpClient())
                {


                smtpClient.Host = SmtpHost;
                smtpClient.Port = SmtpPort;

                if (!string.IsNullOrEmpty(Username))
                {
                    // Credentials are sent only when a username is configured; otherwise the
                    // client connects without authentication.
                    smtpClient.Credentials = new System.Net.NetworkCredential(Username, Password);
                }

                smtpClient.EnableSsl = EnableSSL;

                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                // There is effectively no client-side timeout: Int32.MaxValue milliseconds is
                // roughly 24.8 days.
                smtpClient.Timeout = Int32.MaxValue;
                // A zero idle time lets the pooled connection close as soon as it is idle instead
                // of being reused.
                smtpClient.ServicePoint.MaxIdleTime = 0;

                smtpClient.Send(message);
                // Returning inside the using blocks disposes the client and the message, including
                // its attachment streams, before the finally block deletes the temp files they
                // opened.
                return new EmailSendResponse() { Result = true, Message = "Successfully sent" };
                }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);

                return new EmailSendResponse() { Result = false, Message = e.Message };

            }
            finally
            {
                foreach (var attachmentToRemove in attachmentsToRemove)
                {
                    FileSystemLayer.TryDeleteIfExists(attachmentToRemove);
                }
            }
        }

        /// <summary>
        /// Copies an archived file to the temp folder under the document's name and returns the
        /// copy's path. If that path exists, an index goes before the extension: "report.pdf", then
        /// "report1.pdf", "report2.pdf" and so on until a free name is found. Names over 95
        /// characters keep their extension and have the stem cropped, so a 100-character stem plus
        /// ".pdf" becomes a 91-character stem plus ".pdf".
        /// </summary>
        private string ToAttachmentTemp(IDocumentInfo documentInfo, string filename)
        {
            //Retrieve a filehandle
            // Hardcoded option to add a static integer to duplicate filenames           
            int duplicateIndex = 0;
            string temp = string.Empty;

            // This loop will try to tag a index onto the end of the filename
            // Assign the first file name and create the file in the temp directory
            // If it exists, this loop will assist in finding the next filename
            do
            {
                string filenameIndex = documentInfo.Name;

                if (duplicateIndex != 0)
                {
                    filenameIndex = string.Format("{0}{1}{2}",
                                                  FileSystemLayer.GetFileNameWithoutExtension(documentInfo.Name),
                                                  duplicateIndex, FileSystemLayer.GetExtension(documentInfo.Name));
                }
                duplicateIndex++;

                //Make sure the filename doesnt exceed the maximum filename length, ensure the extension is still present
                if (filenameIndex.Length > MAX_FILENAME)
                {
                    string fileExtension = FileSystemLayer.GetExtension(filenameIndex);


                    //Crop the filename, trailing and append the extension
                    filenameIndex = string.Format("{0}{1}",
                                                  FileSystemLayer.GetFileNameWithoutExtension(filenameIndex).
                                                      Substring(0, MAX_FILENAME - fileExtension.Length),
                                                  fileExtension);
                }


                // Exists is checked on the final, possibly cropped path, so a collision caused by
                // cropping is still caught.
                temp = FileSystemLayer.CombinePaths(FileSystemLayer.GetTempPath(), filenameIndex);
            }
            while (System.IO.File.Exists(temp));

            //Copy the document to the temp location
            FileSystemLayer.FileCopy(filename, temp);

            // Logs the created path, prefixed with class and method names obtained via reflection,
            // for debugging.
            CMSLogger.Logger.Debug(
                System.Reflection.MethodBase.GetCurrentMethod().ReflectedType.Name + "." +
                    System.Reflection.MethodBase.GetCurrentMethod().Name +
                    " - Created temp file '" + temp + "'");


            return temp;
        }
    }
}
