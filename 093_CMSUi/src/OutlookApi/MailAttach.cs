/*
 * Holds an attachment's position, file path and name as public fields.
 */
using System;

namespace CMS.Ui.OutlookAPI
{
    public class MailAttach
    {
        public int position;
        public String path;
        public String name;

        public MailAttach()
        {
        }
    }
}
