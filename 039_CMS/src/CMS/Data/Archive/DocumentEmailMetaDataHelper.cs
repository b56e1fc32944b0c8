/*
 * Copies an email's recipients, sender, subject and date onto a document's data-driven attributes.
 * The MailMessage overload turns each header into a string, with null becoming empty, and hands
 * them to the string overload. That overload builds a key-to-value map, looks up each key as an
 * attribute on the document and sets only those the document has. The date is normalized to UTC
 * first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using Aspose.Email;

namespace CMS.Data.Archive
{
    public class DocumentEmailMetaDataHelper
    {
        public static bool PopulateDocumentWithEmailData(ref IDataDrivenInfo documentInfo, MailMessage msg)
        {
            string to = msg.To == null ? String.Empty : System.Convert.ToString(msg.To);
            string from = msg.From == null ? String.Empty : System.Convert.ToString(msg.From);
            string cc = msg.CC == null ? String.Empty : System.Convert.ToString(msg.CC);
            string bcc = msg.Bcc == null ? String.Empty : System.Convert.ToString(msg.Bcc);
            // Date is a non-nullable DateTime, so unlike the other headers it needs no null check.
            DateTime emailDate = msg.Date;
            string subject = msg.Subject == null ? String.Empty : System.Convert.ToString(msg.Subject);

            return PopulateDocumentWithEmailData(ref documentInfo, to, from, emailDate, subject, cc, bcc);
        }

        public static bool PopulateDocumentWithEmailData(ref IDataDrivenInfo documentInfo, string to, string from, DateTime emailDate, string subject, string cc, string bcc)
        {
            Dictionary<string, object> attributes = new Dictionary<string, object>();
            attributes.Add("oe.doc.emailto", to);
            attributes.Add("oe.doc.emailfrom", from);
            attributes.Add("oe.doc.emailcc", cc);
            attributes.Add("oe.doc.emailbcc", bcc);
            attributes.Add("oe.doc.emailsubject", subject);
            attributes.Add("oe.doc.emaildate", EmailDateToUTC(emailDate));
            // Becomes true once any attribute is set, so false means the document had none of the
            // six keys and was left unchanged.
            bool result = false;
            foreach (string key in attributes.Keys)
            {
                var dda = CMS.Business.DataDriven.EntityUtil.GetAttribute(key, documentInfo);
                // Keys the document lacks are skipped silently.
                if (dda != null)
                {
                    dda.Value = attributes[key];
                    result = true;
                }
            }
            return result;
        }

        private static DateTime EmailDateToUTC(DateTime emailDate)
        {
            // An Unspecified kind passes through AsLocalDt before ToUtcDT, a Local kind goes
            // straight to ToUtcDT, and a Utc kind is returned unchanged.
            if (emailDate.Kind == DateTimeKind.Unspecified)
            {
                return CMS.Business.Util.DateTimeUtil.ToUtcDT(CMS.Business.Util.DateTimeUtil.AsLocalDt(emailDate));
            }
            else if (emailDate.Kind == DateTimeKind.Local)
            {
                return CMS.Business.Util.DateTimeUtil.ToUtcDT(emailDate);
            }
            else
            {
                return emailDate;
            }
        }
    }
}
