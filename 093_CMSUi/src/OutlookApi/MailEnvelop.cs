/*
 * Holds a message's id, date, sender, subject, unread flag and attachment count.
 */
using System;

namespace CMS.Ui.OutlookAPI
{
    public class MailEnvelop
    {
        public String id;
        public DateTime date;
        public String from;
        public String subject;
        public Boolean unread;
        public int atts;

        public MailEnvelop()
        {
        }
    }
}
