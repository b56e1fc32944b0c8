/*
 * Links Outlook mail to conversations kept on disk and turns Outlook items into plain data. Each
 * conversation is a folder named by its GUID under a per-user application data folder. That folder
 * holds a properties XML named after the same GUID, plus numbered sequence subfolders with saved
 * mail files and their attachments. SetConversation writes a "[domain:GUID]" marker into a mail
 * body, and ReadConversationIds finds such markers again in later text. ToConversationSequenceId
 * hashes the sender address and sent time into the number that names a sequence folder, and
 * ToMailData saves a MailItem and its attachments into new temporary folders and fills a MailData
 * from them.
 */
using CMS.Ui.Office.AddIns;
using static ValvaTor.AddInLogger;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using Attachment = Microsoft.Office.Interop.Outlook.Attachment;
using Exception = System.Exception;

namespace CMS.Ui.Office.AddIns
{
    /// <summary>
    /// All members are static, so no state is kept between calls except the files written under
    /// ConversationDirectory.
    /// </summary>
    public class MailItemUtil
    {
        /// <summary>
        /// Chooses how SetConversation places its text: HTML inserts markup inside the body tags,
        /// while Plain joins strings.
        /// </summary>
        public enum OutlookBodyFormat
        {
            HTML,
            Plain
        }

        public static readonly string EVOLVE_PLATFORM = "Evolve";

        /// <summary>
        /// Reading this property creates the folder if it is missing, so every caller that builds a
        /// path from it can rely on the root existing.
        /// </summary>
        public static string ConversationDirectory
        {
            get
            {
                var conversationFolder = string.Format(
                    "{0}\\Jalravel\\Conversations",
                    Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));

                if (!Directory.Exists(conversationFolder))
                {
                    Directory.CreateDirectory(conversationFolder);
                }
                
                return conversationFolder;
            }
        }

        /// <summary>
        /// Lists one saved mail file per sequence folder of every conversation. Within a
        /// conversation the files come in ascending sequence order, and conversations follow the
        /// order Directory.GetDirectories returns.
        /// </summary>
        public static List<string> PendingConversations
        {
            get
            {
                var data = new List<string>();

                foreach (var directoryName in Directory.GetDirectories(ConversationDirectory))
                {
                    var pendings = new Dictionary<Int64, string>();

                    foreach (var innerDirectoryName in Directory.GetDirectories(directoryName))
                    {
                        var sequenceId = 0L;
                        // A folder name that is not a number leaves sequenceId at 0, so all such
                        // folders share key 0 and each one overwrites the one before.
                        long.TryParse(Path.GetFileName(innerDirectoryName), out sequenceId);

                        // Only files lying directly in the sequence folder are seen, not those
                        // under its Attachments subfolder; if there are several, the last one
                        // returned is kept.
                        foreach (var fileName in Directory.GetFiles(innerDirectoryName))
                        {
                            pendings[sequenceId] = fileName;
                        }
                    }

                    var sequenceIds = new List<long>(pendings.Keys);
                    // The sort is numeric, so folders named "12" and "5" come out as 5 then 12,
                    // and negative sequence ids come before positive ones.
                    sequenceIds.Sort();

                    foreach (var sequenceId in sequenceIds)
                    {
                        data.Add(pendings[sequenceId]);
                    }
                }

                return data;
            }
        }
        
        /// <summary>
        /// Finds conversation folders that hold exactly one file and no subfolders. A folder made
        /// only by RegisterConversation has this shape, and its single file is the properties XML.
        /// </summary>
        public static List<string> EmptyConversations
        {
            get
            {
                var data = new List<string>();

                foreach (var directoryName in Directory.GetDirectories(ConversationDirectory))
                {
                    var files = Directory.GetFiles(directoryName);
                    if(files.Length == 1 && Directory.GetDirectories(directoryName).Length == 0)
                    {
                        data.Add(files[0]);
                    }
                }

                return data;
            }
        }

        /// <summary>
        /// MAPI property tag that GetRecipientEmails reads through PropertyAccessor to get each
        /// recipient's SMTP address.
        /// </summary>
        public const string PR_SMTP_ADDRESS =
"http://schemas.microsoft.com/mapi/proptag/0x39FE001E";


        /// <summary>
        /// Returns a new body with message placed first and, when conversationId is not empty, a
        /// "[domain:GUID]" marker placed last. ReadConversationIds matches that marker through its
        /// colon and GUID.
        /// </summary>
        public static string SetConversation(string body, OutlookBodyFormat format, string message, string domain, Guid conversationId)
        {
            if (format == OutlookBodyFormat.HTML)
            {
                // CRLF is replaced first so that each Windows line break becomes a single <br>;
                // done the other way round, a stray \r would stay before each <br>.
                message = message.Replace("\r\n", "<br>");
                message = message.Replace("\n", "<br>");

                var index = body.IndexOf("<body", StringComparison.CurrentCultureIgnoreCase);
                if (index != -1)
                {
                    // The message goes just after the '>' that closes the opening body tag, so it
                    // appears above the existing content. If no '>' follows, IndexOf gives -1 and
                    // the insert position becomes 0.
                    var close = body.IndexOf(">", index);

                    if (!string.IsNullOrEmpty(message))
                    {
                        body = body.Insert(close + 1, message);
                    }
                }

                if (conversationId != Guid.Empty)
                {
                    index = body.IndexOf("</body", StringComparison.CurrentCultureIgnoreCase);
                    if (index == -1)
                    {
                        // With no closing body tag, the marker is inserted before the last
                        // character of the body.
                        index = body.Length - 1;
                    }

                    // The marker is a paragraph in small grey 7pt text. Its "[domain:GUID]" text
                    // uses the GUID's default hyphenated form.
                    var eid = string.Format(@"<p class=MsoNormal><span style='font-size:7.0pt;font-family:""Arial"",""sans-serif""color:#e1e1e1;mso-themecolor:text1;mso-themetint:128;mso-style-textfill-fill-color:#7F7F7F;mso-style-textfill-fill-themecolor:text1;mso-style-textfill-fill-alpha:100.0%;mso-style-textfill-fill-colortransforms:""lumm=50000 lumo=50000"";mso-fareast-language:EN-GB'>[{0}:{1}]<o:p></o:p></span></p>", domain, conversationId);
                    body = body.Insert(index, eid);
                }

                return body;
            }
            else
            {
                // Plain text has no markup, so the message is simply put before the body and the
                // marker is added after a blank line, e.g. "Hi\n...\n\n[domain:GUID]".
                body = string.Format("{0}{1}", message, body);

                if (conversationId != Guid.Empty)
                {
                    body = string.Format("{0}\n\n[{1}:{2}]", body, domain, conversationId);
                }

                return body;
            }
        }

        /// <summary>
        /// Retries the save only once, after 250 ms, and only for UnauthorizedAccessException. A
        /// second failure, or any other exception, reaches the caller.
        /// </summary>
        private static void TrySaveConversationFile(XmlDocument xmlDoc, string propertyFilename)
        {
            try
            {
                xmlDoc.Save(propertyFilename);
            }
            catch (UnauthorizedAccessException ue)
            {
                Logger.Error("First attempt to save conversation file failed", ue);

                System.Threading.Thread.Sleep(250);

                xmlDoc.Save(propertyFilename);
            }
        }

        /// <summary>
        /// Writes the properties as a fresh XML file in the conversation folder, creating the
        /// folder if needed. Each dictionary entry becomes a property element with key and value
        /// attributes.
        /// </summary>
        public static void RegisterConversation(Guid conversationId, Dictionary<string, string> properties)
        {
            var directoryName = string.Format("{0}\\{1}", ConversationDirectory, conversationId);
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            var propertyFilename = string.Format("{0}\\{1}.xml", directoryName, conversationId);
            // Deleting first means the file is always rewritten in full, so keys left out of this
            // call do not survive from an earlier registration.
            if (File.Exists(propertyFilename))
            {
                File.Delete(propertyFilename);
            }

            var xmlDoc = new XmlDocument();
            var xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null);
            var xmlProperties = xmlDoc.CreateElement("properties");

            xmlDoc.AppendChild(xmlProperties);
            // The declaration is added after the root exists and then moved before it, so it heads
            // the document.
            xmlDoc.InsertBefore(xmlDec, xmlProperties);

            foreach (var key in properties.Keys)
            {
                var xmlProperty = xmlDoc.CreateElement("property");

                var keyAttribute = xmlDoc.CreateAttribute("key");
                keyAttribute.Value = key;
                xmlProperty.Attributes.Append(keyAttribute);

                var valueAttribute = xmlDoc.CreateAttribute("value");
                valueAttribute.Value = properties[key];
                xmlProperty.Attributes.Append(valueAttribute);

                xmlProperties.AppendChild(xmlProperty);
            }

            // XmlDocument escapes attribute values on save, so keys and values may contain quotes
            // or angle brackets.
            TrySaveConversationFile(xmlDoc, propertyFilename);

            Logger.InfoFormat("RegisterConversation saved conversation {0}", propertyFilename);
        }

        /// <summary>
        /// Reads the key/value pairs written by RegisterConversation into a dictionary whose keys
        /// ignore case. Returns null when no properties file exists, which is different from an
        /// empty result.
        /// </summary>
        public static Dictionary<string, string> ReadConversationProperties(Guid conversationId)
        {
            var directoryName = string.Format("{0}\\{1}", ConversationDirectory, conversationId);
            // The conversation folder is created even when this call then returns null, so
            // IsConversation reports true afterwards.
            if (!Directory.Exists(directoryName))
            {
                Directory.CreateDirectory(directoryName);
            }

            var propertyFilename = string.Format("{0}\\{1}.xml", directoryName, conversationId);
            if (!File.Exists(propertyFilename))
            {
                return null;
            }

            var properties = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);

            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs or entities named in the file are not fetched while
            // loading.
            xmlDoc.XmlResolver = null;
            xmlDoc.Load(propertyFilename);

            var xPropertiesNode = xmlDoc.DocumentElement;

            foreach (XmlNode propertyNode in xPropertiesNode)
            {
                // Child nodes other than property elements, such as comments or whitespace, are
                // skipped.
                if (propertyNode.Name != "property")
                    continue;

                // When two keys differ only in case, the later one wins. A property element
                // without a key or value attribute throws here.
                properties[propertyNode.Attributes["key"].Value] = propertyNode.Attributes["value"].Value;
            }

            xPropertiesNode = null;
            xmlDoc = null;

            return properties;
        }

        /// <summary>
        /// True as soon as the conversation folder exists, even if it has no properties file;
        /// IsConversationFilename checks for that file.
        /// </summary>
        public static bool IsConversation(Guid conversationId)
        {
            return Directory.Exists(string.Format("{0}\\{1}", ConversationDirectory, conversationId));
        }

        public static bool IsConversationFilename(Guid conversationId)
        {
            return File.Exists(string.Format("{0}\\{1}\\{1}.xml", ConversationDirectory, conversationId));
        }

        /// <summary>
        /// Copies a saved mail file into the conversation's sequence folder, creating both folders
        /// as needed, and returns true whenever no exception is thrown.
        /// </summary>
        public static bool CreateConversationSequence(Guid conversationId, string filename, Int64 sequence)
        {
            var conversationFolder = string.Format("{0}\\{1}", ConversationDirectory, conversationId);
            if (!Directory.Exists(conversationFolder))
            {
                Directory.CreateDirectory(conversationFolder);
            }

            var sequenceFolder = string.Format("{0}\\{1}", conversationFolder, sequence);
            if (!Directory.Exists(sequenceFolder))
            {
                Directory.CreateDirectory(sequenceFolder);
            }

            // The name is shortened against the sequence folder's length so that the copied file's
            // full path stays near the 255-character limit.
            var filepath = GetValidFileName(sequenceFolder.Length, Path.GetFileName(filename));

            var conversationFilename = string.Format("{0}\\{1}", sequenceFolder, filepath);
            // If a file with that name is already in the sequence folder, the first copy is kept
            // and this one is not copied.
            if (!File.Exists(conversationFilename))
            {
                File.Copy(filename, conversationFilename);
            }

            Logger.InfoFormat("CreateConversationSequence created {0}", conversationFilename);

            return true;
        }

        /// <summary>
        /// Copies an attachment into an Attachments folder under the sequence folder. Each call
        /// puts the file in its own new GUID subfolder, so two attachments with the same name never
        /// overwrite each other.
        /// </summary>
        public static bool CreateConversationSequenceAttachment(Guid conversationId, string attachment, Int64 sequence)
        {
            var conversationFolder = string.Format("{0}\\{1}", ConversationDirectory, conversationId);
            if (!Directory.Exists(conversationFolder))
            {
                Directory.CreateDirectory(conversationFolder);
            }

            var attachmentFolder = string.Format("{0}\\{1}\\Attachments", conversationFolder, sequence);
            if (!Directory.Exists(attachmentFolder))
            {
                Directory.CreateDirectory(attachmentFolder);
            }

            // Ensure a unique name exist
            attachmentFolder = string.Format("{0}\\{1}", attachmentFolder, Guid.NewGuid().ToString());

            // The length is measured after the GUID subfolder has been added to the path, so
            // shortening allows for the extra 37 characters.
            var filepath = GetValidFileName(attachmentFolder.Length, Path.GetFileName(attachment));
            filepath = Path.Combine(attachmentFolder, filepath);

            if(!Directory.Exists(attachmentFolder))
            {
                Directory.CreateDirectory(attachmentFolder);
            }

            if (!File.Exists(filepath))
            {
                File.Copy(attachment, filepath);
            }

            return true;
        }

        /// <summary>
        /// Returns each distinct conversation GUID found after a colon in the text, in the order
        /// first seen; null text gives an empty list.
        /// </summary>
        public static List<Guid> ReadConversationIds(string value)
        {
            if (value == null)
            {
                value = string.Empty;
            }

            var conversations = new List<Guid>();

            // A GUID counts only when a colon comes right before it, as in the "[domain:GUID]"
            // marker from SetConversation. A bare GUID elsewhere in the text is ignored. A search
            // running past 30 seconds throws RegexMatchTimeoutException.
            var regex = new Regex(@":[a-f0-9]{8}(?:-[a-f0-9]{4}){3}-[a-f0-9]{12}", RegexOptions.IgnoreCase, TimeSpan.FromSeconds(30));
            var matches = regex.Matches(value);
            foreach (Match match in regex.Matches(value))
            {
                var conversationId = Guid.Empty;
                // The leading colon is cut off before parsing, and a GUID already in the list is
                // not added again.
                if (Guid.TryParse(match.Value.Substring(1, match.Value.Length - 1), out conversationId) && !conversations.Contains(conversationId))
                {
                    conversations.Add(conversationId);
                }
            }

            return conversations;
        }

        /// <summary>
        /// Builds "sender:ticks" from the sender's SMTP address and SentOn. The same message
        /// therefore always yields the same sequence id, and a null item gives 0.
        /// </summary>
        public static Int64 ToConversationSequenceId(MailItem mailItem)
        {
            if (mailItem == null)
            {
                return 0;
            }

            Logger.InfoFormat("SentDate is {0} for {1}", mailItem.SentOn, mailItem.Subject);

            var data = string.Format("{0}:{1}", GetSenderEmailAddress(mailItem), mailItem.SentOn.Ticks);

            Logger.DebugFormat("Sequence data {0}", data);

            return ToConversationSequenceId(data);
        }

        /// <summary>
        /// Uses the same "sender:ticks" format as the MailItem overload. A MailData from ToMailData
        /// for a sent item carries the same address and SentOn, so both overloads give the same id
        /// for it.
        /// </summary>
        public static Int64 ToConversationSequenceId(MailData mailData)
        {
            if (mailData == null)
            {
                return 0;
            }
            
            Logger.InfoFormat("SentDate is {0} for {1}", mailData.Sent, mailData.Subject);

            var data = string.Format("{0}:{1}", mailData.FromEmail, mailData.Sent.Ticks);

            Logger.DebugFormat("Sequence data {0}", data);

            return ToConversationSequenceId(data);
        }

        /// <summary>
        /// Null or empty data gives 0. Any other input is hashed to a 64-bit value that may be
        /// negative, and that value names a sequence folder on disk.
        /// </summary>
        public static Int64 ToConversationSequenceId(string data)
        {
            if (string.IsNullOrEmpty(data))
            {
                return 0;
            }

            // The string is encoded as UTF-16 before hashing, so the id depends on that exact
            // encoding of the text.
            var bytes = Encoding.Unicode.GetBytes(data);
            var hasher = new SHA256Managed();
            var hash = hasher.ComputeHash(bytes);

            // SHA-256 gives 32 bytes. Three 8-byte words are read at byte offsets 0, 8 and 24, in
            // the machine's byte order.
            var part1 = BitConverter.ToInt64(hash, 0);
            var part2 = BitConverter.ToInt64(hash, 8);
            var part3 = BitConverter.ToInt64(hash, 24);

            // XOR folds the three words into one long.
            var sequence = part1 ^ part2 ^ part3;

            return sequence;
        }

        /// <summary>
        /// Builds the dictionary that RegisterConversation stores: the folder id, the fixed type
        /// "Folder", the reference if present, AutoSaveMail set to "True", archive as "True" or
        /// "False", and attention names joined with ";".
        /// </summary>
        public static Dictionary<string,string> ToConversationProperties(Recommendation recommendation, bool archive)
        {
            var properties = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
            properties["MailInfoId"] = Convert.ToString(recommendation.Folder.Id);
            properties["MailInfoType"] = "Folder";
            if (recommendation.Information.ContainsKey("Reference"))
            {
                properties["MailInfoRef"] = recommendation.Information["Reference"];
            }
            properties["AutoSaveMail"] = Boolean.TrueString;
            properties["MailInfoArchive"] = Convert.ToString(archive);
            // Several attention names become one value, e.g. "A;B" for two names.
            properties["AttentionOf"] = string.Join(";", recommendation.AttentionOf.ToArray());

            return properties;
        }

        /// <summary>
        /// Rebuilds a Recommendation from stored properties, reading back only MailInfoId and
        /// MailInfoRef. Null properties give an empty Recommendation.
        /// </summary>
        public static Recommendation ToConversationRecommendation(Dictionary<string, string> properties)
        {
            var recommendation = new Recommendation();

            if (properties == null)
            {
                return recommendation;
            }

            if(properties.ContainsKey("MailInfoId"))
            {
                var id = -1;
                // A non-numeric MailInfoId leaves Folder unset. A numeric one sets both the
                // recommendation's Id and its new Folder's Id.
                if (int.TryParse(properties["MailInfoId"], out id))
                {
                    recommendation.Folder = new Folder();
                    recommendation.Id = recommendation.Folder.Id = id;
                }
            }

            if (properties.ContainsKey("MailInfoRef"))
            {
                if (recommendation.Information == null)
                {
                    recommendation.Information = new Dictionary<string, string>(StringComparer.CurrentCultureIgnoreCase);
                }

                recommendation.Information["Reference"] = properties["MailInfoRef"];
            }

            return recommendation;


        }

        /// <summary>
        /// Saves the item as a .msg file in a new temporary GUID folder, saves its attachments the
        /// same way, and fills MailData with addresses, subject, body and sent time. Any exception
        /// is logged and rethrown.
        /// </summary>
        public static MailData ToMailData(MailItem mailItem)
        {
            var mailData = new MailData();

            try
            {
                // An item that has never been saved has no EntryID, so it is saved first.
                if(mailItem.EntryID == null)
                {
                    mailItem.Save();
                }

                // The file is named after the subject, or after the sender name if the subject is
                // empty, with invalid file name characters removed. "Email" is used when nothing
                // is left.
                var filename = FixValidCharacters(string.IsNullOrEmpty(mailItem.Subject) ? mailItem.SenderName : mailItem.Subject);
                if (string.IsNullOrEmpty(filename))
                {
                    filename = "Email";
                }

                filename = string.Format("{0}.msg", filename);

                // A new GUID folder under the temp path gives each saved item a name that cannot
                // clash with an earlier one.
                var filepath = string.Format("{0}\\{1}\\", Path.GetTempPath(), Guid.NewGuid());
                filename = GetValidFileName(filepath.Length, filename);

                mailData.Filename = string.Format("{0}{1}", filepath, filename);

                // This fixes a problem when saving directly to %temp% folder
                // Wanted to use relative but for some reason it didnt work as-is.
                Directory.CreateDirectory(Path.GetDirectoryName(mailData.Filename));

                // The sender address comes from GetSenderEmailAddress, which
                // ToConversationSequenceId also uses, so the id computed from this MailData
                // matches the one computed from the item.
                mailData.FromEmail = GetSenderEmailAddress(mailItem);
                mailData.FromName = GetFromDisplayName(mailItem);
                mailData.ToEmail = GetRecipientEmails(mailItem);
                mailData.ToName = GetRecipientNames(mailItem.Recipients);
                mailData.CC = GetCC(mailItem);
                mailData.BCC = GetBCC(mailItem);

                mailData.Subject = GetSubject(mailItem);
                // Message and Body both get the item's plain-text body.
                mailData.Message = GetBody(mailItem);
                mailData.Body = GetBody(mailItem);

                
                var newAttachmentNames = new List<string>();
                mailData.Attachments = ToMailDataAttachments(mailItem);

                // An unsent item gets the current time, so its sequence id differs from one
                // computed later from the sent message.
                mailData.Sent = (mailItem.Sent == false)
                    ? DateTime.Now
                    : mailItem.SentOn;

                // Takes the first match of the expression in the body; when there is no match,
                // Value is an empty string.
                mailData.UserInformation = new Regex(OutlookBridgeConstants.EMAIL_ID_EXPRESSION, RegexOptions.IgnoreCase | RegexOptions.Singleline, TimeSpan.FromSeconds(30))
                        .Match(mailData.Message).Value;


                mailItem.SaveAs(mailData.Filename);

                // The file's creation and write times are set to the sent time, so the saved file
                // carries the mail's date.
                File.SetCreationTime(mailData.Filename, mailData.Sent);
                File.SetLastWriteTime(mailData.Filename, mailData.Sent);

                return mailData;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);

                throw;
            }

        }

        public static string GetSubject(MailItem mailItem)
        {
            return mailItem.Subject;
        }

        public static string GetBody(MailItem mailItem)
        {
            return mailItem.Body;
        }

        /// <summary>
        /// Returns the sender's SMTP address. Exchange senders are resolved through the address
        /// book, and any other sender type gives an empty string.
        /// </summary>
        public static string GetSenderEmailAddress(MailItem mailItem)
        {
            string EmailAddress = string.Empty;

            if (mailItem.SenderEmailType == "SMTP")
                return mailItem.SenderEmailAddress;
            
            if (mailItem.SenderEmailType == "EX")
            {
                // An Exchange sender address is not an SMTP address, so it is turned into a
                // recipient and resolved to the Exchange user's primary SMTP address.
                var application = new Microsoft.Office.Interop.Outlook.Application();
                var nspace = application.GetNamespace("MAPI");
                var recipient = nspace.CreateRecipient(mailItem.SenderEmailAddress);
                var exchangeUser = recipient.AddressEntry.GetExchangeUser();
                EmailAddress = exchangeUser.PrimarySmtpAddress;
            }

            return EmailAddress;
        }

        public static string GetCC(MailItem mailItem)
        {
            return mailItem.CC;
        }

        public static string GetBCC(MailItem mailItem)
        {
            return mailItem.BCC;
        }

        public static string GetFromDisplayName(MailItem mailItem)
        {
            return mailItem.SenderName;
        }

        /// <summary>
        /// Joins up to 8 recipient SMTP addresses with ";" and always adds a trailing ";". With 3
        /// recipients it returns "a;b;c;", and with 10 it returns the first 8 followed by "; + 2
        /// others".
        /// </summary>
        public static string GetRecipientEmails(MailItem mailItem)
        {
            var recipientEmails = new List<string>();
            var recipients = mailItem.Recipients;
            var x = string.Empty;


            var maxRecipients = 8;
            var i = 0;
            foreach (Recipient recipient in recipients)
            {
                // The break happens only when a ninth recipient exists, so exactly 8 recipients
                // get no suffix.
                if (i >= maxRecipients)
                {
                    x = string.Format(" + {0} others", recipients.Count - i);
                    break;
                }

                var property = recipient.PropertyAccessor;
                recipientEmails.Add(property.GetProperty(PR_SMTP_ADDRESS) as string);
                i++;
            }

            return string.Join(";", recipientEmails) + ";" + x;
        }

        /// <summary>
        /// Joins up to 8 recipient names with "; ". With 10 recipients the separator is added
        /// before the limit check, giving "n1; ...; n8;  + 2 others".
        /// </summary>
        public static string GetRecipientNames(Recipients recipients)
        {
            var firstTime = true;
            var recipient = new StringBuilder();
            var enumerator = recipients.GetEnumerator();
            var maxRecipients = 8;

            var o365Compliant = false;
            var count = 0;
            while (enumerator.MoveNext())
            {
                if (firstTime == false)
                    recipient = recipient.Append("; ");

                var recip = (Recipient)enumerator.Current;
                var email = recip.Name;

                if (o365Compliant)
                {
                    email = email.Trim('\'');
                }

                // The count of others is the total minus the 8 names already written.
                if (count >= maxRecipients)
                {
                    var temp = string.Format(" + {0} others", recipients.Count - count);
                    recipient.Append(temp);
                    break;
                }
                recipient.Append(email);

                count++;
                firstTime = false;
            }
            return recipient.ToString();
        }

        /// <summary>
        /// Saves each attachment into its own new temporary GUID folder and returns the paths. An
        /// attachment that fails is logged and skipped, so the list can be shorter than the
        /// attachment count.
        /// </summary>
        public static List<string> ToMailDataAttachments(MailItem mailItem)
        {
            var attachments = new List<String>();

            if (mailItem == null || mailItem.Attachments == null)
            {
                return attachments;
            }

            foreach (Attachment attachment in mailItem.Attachments)
            {
                try
                {
                    // The extension of the attachment's real file name decides whether it is an
                    // embedded .msg. The cleaned display name becomes the saved name.
                    var attachmentFilename = attachment.FileName;
                    var attachmentExtension = Path.GetExtension(attachmentFilename);

                    var filename = attachment.DisplayName;
                    filename = FixValidCharacters(filename);
                    var extension = Path.GetExtension(filename);

                    if(string.IsNullOrEmpty(filename))
                    { 
                        continue;
                    }

                    // append the .msg extension if it is an embedded .msg file and the display name lacks it
                    if (string.Compare(attachmentExtension, ".msg", true) == 0 && string.Compare(extension, ".msg", true) != 0)
                    {
                        filename = filename + ".msg";
                    }

                    // Path.GetTempPath ends with a separator, so the GUID is appended directly.
                    // Each attachment gets its own folder, so equal display names do not collide.
                    var path = string.Format("{0}{1}", Path.GetTempPath(), Guid.NewGuid());
                    filename = GetValidFileName(path.Length, filename);

                    var filepath = string.Format("{0}\\{1}", path, filename);

                    // This fixes a problem when saving directly to %temp% folder
                    // Wanted to use relative but for some reason it didnt work as-is.
                    Directory.CreateDirectory(Path.GetDirectoryName(filepath));

                    attachment.SaveAsFile(filepath);

                    attachments.Add(filepath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                finally
                {
                    // The finally block releases each attachment's COM wrapper whether the save
                    // succeeded or not.
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(attachment);
                }


            }
            return attachments;
        }

        /// <summary>
        /// Like the single-argument overload, but display names can be replaced using entries of
        /// the form "newName|oldName", and invalid characters are stripped from a fixed list.
        /// </summary>
        public static List<string> ToMailDataAttachments(MailItem mailItem, List<string> newAttachmentNames)
        {
            var attachments = new List<String>();
            
            if (mailItem == null || mailItem.Attachments == null)
            {
                return attachments;
            }

            var i = 0;

            foreach (Attachment attachment in mailItem.Attachments)
            {
                try
                {
                    var filename = attachment.DisplayName;

                    // The rename list is searched only while the attachment index is below the
                    // number of entries. If several entries match, the last one wins, and matching
                    // ignores case.
                    if (i < newAttachmentNames.Count)
                    {
                        foreach (string name in newAttachmentNames)
                        {
                            // An entry with no '|' throws here; the catch logs it and that
                            // attachment is not saved.
                            string[] tmpSplit = name.Split('|');
                            var newName = tmpSplit[0];
                            var oldFileName = tmpSplit[1];

                            if (String.Compare(oldFileName, filename, true) == 0)
                            {
                                filename = newName;
                            }
                        }
                    }

                    if (string.IsNullOrEmpty(filename))
                    {
                        i++;
                        continue;
                    }

                    // These are the characters Windows does not allow in file names; each
                    // occurrence is removed.
                    var badCharacters = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };
                    foreach (var bad in badCharacters)
                    {
                        filename = filename.Replace(bad, string.Empty);
                    }

                    var path = string.Format("{0}{1}", Path.GetTempPath(), Guid.NewGuid());
                    filename = GetValidFileName(path.Length, filename);

                    var filepath = string.Format("{0}\\{1}", path, filename);

                    // This fixes a problem when saving directly to %temp% folder
                    // Wanted to use relative but for some reason it didnt work as-is.
                    Directory.CreateDirectory(Path.GetDirectoryName(filepath));

                    attachment.SaveAsFile(filepath);

                    attachments.Add(filepath);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex);
                }
                finally
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(attachment);

                    i++;
                }

                
            }
            return attachments;
        }

        /// <summary>
        /// Filenames have a max length of 255 characters including the path they are written to.
        /// When the path length plus the document name exceeds that, the name is shortened and
        /// marked with ".." before its extension.
        /// </summary>
        /// <param name="pathLength">the length of the path the file is written to</param>
        /// <param name="documentName">the name of the file being written</param>
        /// <returns>the document name, shortened where needed</returns>
        public static string GetValidFileName(int pathLength, string documentName)
        {
            // Example: a path length of 240 and "quarterly-summary.docx" (22 characters) make 262,
            // so diff is 7. The 17-character stem minus 7 minus 2 keeps 8 characters, giving
            // "quarterl...docx", which is 15 characters and brings the total to exactly 255.
            var totalLength = pathLength + documentName.Length;

            if (totalLength <= 255)
                return documentName;

            // The two extra characters make room for the ".." marker, so the shortened name uses
            // exactly the available length.
            var diff = totalLength - 255;
            var paddingSize = 2;

            
            // adding the diff to the padding so we'll have enough space for completely correct
            var newName = new StringBuilder();
            // When the stem is shorter than the overflow plus 2, the stem is dropped entirely.
            newName.Append(documentName.Substring(0, Math.Max(0, Path.GetFileNameWithoutExtension(documentName).Length - diff - paddingSize)));
            newName.Append("..");
            newName.Append(Path.GetExtension(documentName));

            return newName.ToString();
        }

        /// <summary>
        /// Removes every occurrence of each character that is not valid in a file name or path,
        /// plus the usual reserved punctuation. For example, "Re: Q1/Q2?" becomes "Re Q1Q2", and
        /// null or empty input gives an empty string.
        /// </summary>
        public static string FixValidCharacters(string filename)
        {
            if(string.IsNullOrEmpty(filename))
            {
                return string.Empty;
            }

            var invalidCharacters = new List<char>();
            invalidCharacters.AddRange(Path.GetInvalidFileNameChars());
            invalidCharacters.AddRange(Path.GetInvalidPathChars());
            invalidCharacters.AddRange(new char[] { '\\', '/', ':', '*', '?', '<', '>', '|' });

            foreach (var invalidCharacter in invalidCharacters)
            {
                var index = filename.IndexOf(invalidCharacter);
                // Removal repeats until no occurrence is left, and characters listed twice cause
                // no harm because a second pass finds nothing.
                while(index != -1)
                {
                    filename = filename.Remove(index, 1);
                    index = filename.IndexOf(invalidCharacter);
                }
            }

            return filename;
        }
    }
}
