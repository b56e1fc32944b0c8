/*
 * Builds document names and subject prefixes for emails filed into the system.
 * FormatName(filename, ...) loads an .eml or .msg file with Aspose.Email and collects the sender,
 * To, CC and attachment text. It also stamps the file's creation and last-write times with the
 * message date. Everything then goes to the template overload, which fills the configured
 * cms.email.import.format pattern and expands its date tokens. FormatSubject separately builds a
 * reference and name prefix for a case or client from configuration, and the sender helpers choose
 * between From and Sender values.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Aspose.Email;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Config;
using CMS.Business.Util;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.Security.Shared;
using CMS.Business.Domain;
using CMS.Business.DataDriven.Archive;
using CMS.Ui.OutlookStorage;

namespace CMS.Ui.Doc.Email
{
	public class EmailFormat
	{
		public const string EMAIL_FORMAT_KEY = "cms.email.import.format";
		/// <summary>
		/// The default template puts the formatted date inside literal square brackets, followed by
		/// a space and the subject; only the inner [date=...] token is replaced.
		/// </summary>
		public const string EMAIL_FORMAT_DEFAULT = "[[date=yyyy-MM-dd HH.mm]] [subject]";

        public const string CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_REFERENCE = "cms.addnewemail.append.subject";
        public const bool CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_REFERENCE_DEFAULT = true;

        public const string CMS_ADD_NEW_EMAIL_APPEND_CUSTOM_FORMAT = "cms.addnewemail.subject.format";

        public const string CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_NAME = "cms.addnewemail.append.subject.name";
        public const bool CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_NAME_DEFAULT = false;

        public const string CMS_ADD_NEW_EMAIL_REMOVE_TRAILING_COLON = "cms.addnewemail.colon.trailing.remove";
        public const bool CMS_ADD_NEW_EMAIL_REMOVE_TRAILING_COLON_DEFAULT = false;

        /// <summary>
        /// Sets reference only for case or client descriptors, so for any other descriptor it keeps
        /// the caller's value. A null descriptor returns empty without touching it.
        /// </summary>
        public static string FormatSubject(IDDInfoDescriptor infoDes, ref string reference)
        {
            if (infoDes == null)
            {
                return string.Empty;
            }

            string name = infoDes.Name;

            //The case name is custom, not standard for UDD Cases
            //and Clients. If they were standard, we could just as well
            //for infoDes.Name, however they are not inherited from
            //CaseInfoDescriptor. Rather we need to retrieve the entity info
            //then retrieve the attribute for Name.
            if (infoDes is ICaseInfoDescriptor)
            {
                reference = (infoDes as ICaseInfoDescriptor).Reference;

                // The attribute name is the singular case label plus Name, so a label Matter gives
                // MatterName; only that attribute is requested for the case.
                string attrName = string.Format(
                    "{0}Name", DomainManager.Instance.CaseSingular);

                IDataDrivenInfo info = DDCaseMgmtSession.Session
                                                        .GetCaseByCaseID(
                                                            infoDes.ID,
                                                            new List<string>()
                                                                {attrName}
                                                        );

                IDataDrivenAttribute attrCase =
                    EntityUtil.GetAttribute(attrName, info);

                // Falls back to the descriptor's own name when the attribute is missing or its
                // value is not a string.
                name = ((attrCase != null) && (attrCase.Value is string))
                           ? (string) attrCase.Value
                           : infoDes.Name;
            }
            else if (infoDes is IClientInfoDescriptor)
            {
                reference = (infoDes as IClientInfoDescriptor).Reference;
            }

            StringBuilder txt = new StringBuilder();

            // A configured custom format overrides both the reference and name options. Its
            // placeholders are filled from the descriptor, and the result is trimmed.
            if (!string.IsNullOrEmpty(CMSConfigurationSettings.GetConfigString(CMS_ADD_NEW_EMAIL_APPEND_CUSTOM_FORMAT, string.Empty)))
            {
                // If the custom subject is set we use that as a priority
                string customSubject = CMSConfigurationSettings.GetConfigString(CMS_ADD_NEW_EMAIL_APPEND_CUSTOM_FORMAT, string.Empty);
                string textSubstitutionSubject = DocumentLibraryUtil.Instance.TextSubstitution(infoDes, customSubject);
                txt.Append(textSubstitutionSubject.Trim());
            }
            else
            {
                // By default we now add the case reference for both client and case docs
                if (CMSConfigurationSettings.GetConfigBoolean(CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_REFERENCE, CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_REFERENCE_DEFAULT))
                {
                    txt.Append(reference);
                }

                //By default we will not add the case name to the filename
                if (CMSConfigurationSettings.GetConfigBoolean(CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_NAME, CMS_ADD_NEW_EMAIL_APPEND_SUBJECT_NAME_DEFAULT))
                {
                    if (txt.Length > 0)
                    {
                        txt.Append(": ");
                    }
                    txt.Append(name);
                }
            }

            // Any non-empty prefix ends with ': '. Traced with reference C-12 and name off, the
            // result is 'C-12: ', or 'C-12 ' when trailing-colon removal is on. An empty prefix
            // stays empty without removal but becomes a single space with it.
            if (txt.Length > 0)
            {
                txt.Append(": ");
            }

            // The default file name formats cause the filename to have a trailing colon when subsequent files are imported, eg downloaded attachments
            // This flag allows us to trim any trailing colon so that filenames are not changed when the same email is imported multiple times
            return CMSConfigurationSettings.GetConfigBoolean(CMS_ADD_NEW_EMAIL_REMOVE_TRAILING_COLON, CMS_ADD_NEW_EMAIL_REMOVE_TRAILING_COLON_DEFAULT) ? txt.ToString().Trim().TrimEnd(':') + " " : txt.ToString();
        }

        public static string GetFromDisplayAddress(MailMessage mailMessage)
        {
            if (mailMessage.From == null)
                return string.Empty;
            string address = mailMessage.From.Address;
            // A From address containing CN=RECIPIENTS, in any letter case, is replaced by the
            // display-name chain.
            if (address.IndexOf("CN=RECIPIENTS", StringComparison.CurrentCultureIgnoreCase) != -1)
            {
                address = GetFromDisplayName(mailMessage);
            }
            return address;
        }

        /// <summary>
        /// Returns the first non-empty value. With no From, it tries Sender's display name, user,
        /// then address; otherwise it tries From's display name, Sender's display name, then From's
        /// address.
        /// </summary>
        public static string GetFromDisplayName(MailMessage mailMessage)
        {
            if (mailMessage.From == null)
            {
                if (mailMessage.Sender == null)
                    return string.Empty;
                if (!string.IsNullOrEmpty(mailMessage.Sender.DisplayName))
                    return mailMessage.Sender.DisplayName;
                if (!string.IsNullOrEmpty(mailMessage.Sender.User))
                    return mailMessage.Sender.User;
                return mailMessage.Sender.Address;
            }
            if (!string.IsNullOrEmpty(mailMessage.From.DisplayName))
                return mailMessage.From.DisplayName;
            if (mailMessage.Sender != null && !string.IsNullOrEmpty(mailMessage.Sender.DisplayName))
                return mailMessage.Sender.DisplayName;
            return mailMessage.From.Address;
        }

		/// <summary>
		/// Only .msg files, matched without regard to case, are read. Any error is logged and empty
		/// text is returned, and the message is disposed after its From is read.
		/// </summary>
		public static string GetFromDisplayNameLegacy(string filename)
		{
			try
			{
				string extension = FileSystemLayer.GetExtension(filename);
				if (0 != string.Compare(extension, ".msg", true))
				{
					return string.Empty;
				}
				using (CMS.Ui.OutlookStorage.OutlookStorage.Message msg = new CMS.Ui.OutlookStorage.OutlookStorage.Message(filename))
				{
					return msg.From;
				}
			}
			catch (Exception e)
			{
				CMSLogger.Logger.Error(e);
			}
			return string.Empty;
		}

        public static string FormatName(string filename, Dictionary<string, string> conversationProperties)
        {
            MailMessage mailMessage;
            LoadOptions loadOptions;
            // Only .eml selects EML loading; every other extension, including none, is loaded as
            // MSG.
            if (0 == string.Compare(Path.GetExtension(filename), ".eml", true))
            {
                loadOptions = new EmlLoadOptions();
            }
            else
            {
                loadOptions = new MsgLoadOptions();
            }
            mailMessage = MailMessage.Load(filename, loadOptions);

            string [] toInfo = ExtractEmailAndNames(mailMessage.To);
            string [] ccInfo = ExtractEmailAndNames(mailMessage.CC);
            string attachmentList = ExtractAttachmentList(mailMessage.Attachments);

            // Side effect: the file's creation and last-write times are set to the message date.
            FileSystemLayer.SetFileCreationTime(filename, mailMessage.Date);
            FileSystemLayer.SetFileLastWriteTime(filename, mailMessage.Date);

            string fromDisplayName = GetFromDisplayName(mailMessage);
            string fromDisplayAddress = GetFromDisplayAddress(mailMessage);
            string subject = mailMessage.Subject;
		    // An empty subject falls back to the file name without extension, and a MailItemName
		    // conversation property overrides either.
		    if (string.IsNullOrEmpty(subject))
		    {
		        subject = FileSystemLayer.GetFileNameWithoutExtension(filename);
		    }
            subject = conversationProperties.ContainsKey("MailItemName") ? conversationProperties["MailItemName"] : subject;

            DateTime dt = mailMessage.Date;
            // UTC dates are shifted to local time here, and the template overload repeats the
            // check for direct callers.
            if (dt.Kind == DateTimeKind.Utc)
                dt = DateTimeUtil.ToLocalDt(dt);


            // Index 0 of each recipient array holds the names and index 1 the addresses.
            string filenameFormat = FormatName(dt, subject, fromDisplayName, fromDisplayAddress, toInfo[0], toInfo[1], ccInfo[0], ccInfo[1], attachmentList, FileSystemLayer.GetExtension(filename));
            return DocumentHelper.GetValidDocumentName(filenameFormat);
        }


        /// <summary>
        /// Joins trimmed attachment names with '; ', so ' a.pdf ' and 'b.doc' give 'a.pdf; b.doc'.
        /// On an error, the names gathered so far are returned.
        /// </summary>
        protected static string ExtractAttachmentList(AttachmentCollection attCollection)
        {
            StringBuilder attList = new StringBuilder();
            try
            {
                IEnumerator<Attachment> enumerator = attCollection.GetEnumerator();
                bool first = true;
                while (enumerator.MoveNext())
                {
                    if (!first)
                    {
                        attList.Append("; ");
                    }
                    attList.Append(enumerator.Current.Name.Trim());
                    first = false;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }
            return attList.ToString();
        }

        /// <summary>
        /// Converts a collection of MailAddress objects into two strings, the fist one contains display names and second one contains 
        /// actual e-mail receipients.
        /// </summary>
        /// <param name="addrCollection">Collection of MailAddress objects.</param>
        /// <returns>Specify two strings, fist one contains display names and second one contains e-mail addresses.</returns>
        private static string[] ExtractEmailAndNames(MailAddressCollection addrCollection)
        {
            bool first = true;
            StringBuilder recipients = new StringBuilder();
            StringBuilder names = new StringBuilder();
            try
            {
				IEnumerator<MailAddress> enumerator = addrCollection.GetEnumerator();

				// At most cms.email.to.max recipients (default 8) are listed, and the rest are
				// summarised as a count.
				int maxToFormat= CMSConfigurationSettings.GetConfigInt("cms.email.to.max", 8 );
				bool trimToName = CMSConfigurationSettings.GetConfigBoolean("cms.email.toname.trimquote", false);

				int count=0;
				while (enumerator.MoveNext())
				{
                    if (!first)
                    {
                        recipients.Append("; ");
                        names.Append("; ");
                    }

                    string toName=enumerator.Current.DisplayName;
					if (trimToName)
					{
						// With cms.email.toname.trimquote on, single quotes are trimmed from both
						// ends of each display name.
						toName = toName.Trim(new char[] { '\'' });
					}


					if (count>=maxToFormat)
					{
						// Trace with 10 recipients and the default cap: the ninth pass has count
						// 8, so after its '; ' separator it appends ' + 2 others' to both strings
						// and stops. With a cap of 0 and 3 recipients, the result is just ' + 3
						// others'.
						string outofstr = string.Format(" + {0} others",addrCollection.Count - count );
						recipients.Append( outofstr);
						names.Append( outofstr);
						break;
					}


                    recipients.Append(enumerator.Current.Address);
					names.Append(toName);
					count++;
                    first = false;
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error("Failed to extract mail addresses from collection.", e);
            }
            // After an exception, both strings hold whatever was appended before it.
            return new[] { names.ToString(), recipients.ToString() };
        }

        public static string FormatName(DateTime date, string subject, string fromDisplayName, string fromEmailAddress, string toNames, string toEmails, string ccNames, string ccEmails, string attachementList, string extension)
        {
            // Convert date to local time if UTC
            if (date.Kind == DateTimeKind.Utc)
                date = CMS.Business.Util.DateTimeUtil.ToLocalDt(date);

            // Looks up the logged-on user to supply initials, friendly name and user name for the
            // template.
            IUserMgmtSession userSession = SessionResolver.Resolve(typeof(IUserMgmtSession), "UserMgmtSession") as IUserMgmtSession;
            IUserInfo userInfo = userSession.GetUserByID(UserLogonContextHelper.LoggedOnUserId);
            // process property replacements
            string res = CMSConfigurationSettings.GetConfigString(EMAIL_FORMAT_KEY, EMAIL_FORMAT_DEFAULT);

            // Plain tokens are replaced first, each at every occurrence, and the extension is
            // appended after the filled template.
            string result = res
                .Replace("[subject]", subject)
                .Replace("[userinitials]", userInfo.Initials)
                .Replace("[userfriendlyname]", userInfo.FriendlyName)
                .Replace("[username]", userInfo.Name)
                .Replace("[fromName]", fromDisplayName)
                .Replace("[fromEmail]", fromEmailAddress)
                .Replace("[toName]", toNames)
                .Replace("[toEmail]", toEmails)
                .Replace("[ccName]", ccNames)
                .Replace("[ccEmail]", ccEmails)
                .Replace("[attNames]", attachementList)
                + FileSystemLayer.GetExtension(extension);

            // find any tokens of the form [date = ...]
            int start = result.IndexOf("[date=");
            while (start != -1)
            {
                int end = result.IndexOf("]", start);
                if (end != -1)
                {
                    // The format is the text between [date= and the next ]. Every identical token
                    // is replaced at once, so the loop ends when no [date= remains or when one
                    // lacks a closing bracket.
                    string fmt = result.Substring(start + 6, end - start - 6);
                    // A date at or below DateTimeUtil.MIN_VALUE renders as empty. Otherwise the
                    // date is formatted with the token's pattern, using DATE_FORMAT as the format
                    // provider.
                    result = result.Replace(string.Format("[date={0}]", fmt),
                        date <= CMS.Business.Util.DateTimeUtil.MIN_VALUE ? string.Empty : date.ToString(fmt, CMS.Business.Util.DateTimeUtil.DATE_FORMAT)
                    );
                }
                else
                    break;
                start = result.IndexOf("[date=");
            }

            // Replace any invalid characters as last pass just in case any parameters included them
            return DocumentHelper.GetValidDocumentName(result).Trim();
        }
	}
}
