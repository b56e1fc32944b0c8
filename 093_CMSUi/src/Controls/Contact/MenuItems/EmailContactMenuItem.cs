/*
 * Opens a new Outlook email addressed to every email value held on a contact. Execute reloads the
 * full contact record by its model ID and primary key, and GetEmails walks its attributes into one
 * list. A message box tells the user when the contact is missing or has no address. Otherwise the
 * addresses are passed to OutlookEmailCreator under a wait cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CMS.Util;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Case;
using CMS.Business.Relations;
using CMS.Business.Contact;
using CMS.Business.Diary;
using CMS.Ui.Forms;
using CMS.Ui.Status;
using CMS.Ui.Images;
using CMS.Ui.Controls.Archive;
using CMS.Ui.OutlookAPI;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Controls.Contact.Viewers;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class EmailContactMenuItem : ContactMenuItem
    {
        private const string TEXT = "Email Contact...";

        public EmailContactMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = TEXT;
            ImageIndex = CMSImageList.Instance.Email;
        }

        /// <summary>
        /// Collects, depth-first, the string value of each attribute whose model carries the EMAIL
        /// role. It descends into every item of any one-to-many collection, so addresses on child
        /// rows are found too. The emails list is the accumulator and is also the return value;
        /// duplicates are kept.
        /// </summary>
        private List<string> GetEmails(IDataDrivenInfo info, List<string> emails)
        {
            foreach (IDataDrivenAttribute attribute in info.Attributes)
            {
                // A collection attribute is never itself checked for the EMAIL role; only its
                // items' attributes are.
                if (attribute.Value is OneToManyCollection)
                {
                    OneToManyCollection collection = attribute.Value as OneToManyCollection;
                    foreach (IDataDrivenOneToManyInfo item in collection)
                    {
                        GetEmails(item, emails);
                    }
                }
                else
                {
                    // Null, empty or non-string values are skipped even when the attribute has the
                    // EMAIL role.
                    if (EntityUtil.GetRoles(attribute.Model).Contains(ClientAttributeRoles.EMAIL) && ((attribute.Value is String) && !String.IsNullOrEmpty(attribute.Value as String)))
                    {
                        emails.Add(attribute.Value as String);
                    }
                }
            }
            return emails;
        }


        public override void Execute(object sender, EventArgs e)
        {
            IDataDrivenInfo infoObject = EntityUtil.Instance.Session.FindByPrimaryKey(
                entityDes.ModelId, 
                entityDes.ID);
            
            // A null result means no record matched the descriptor, and the user is told before
            // anything else runs.
            if (infoObject == null)
            {
                MessageBox.Show("The contact could not be found",
                                DomainManager.Instance.Domain,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error);
                return;
            }

            // For example, a contact with one email attribute and two child rows that each hold an
            // email yields three addresses, in attribute order.
            List<string> emails = GetEmails(infoObject, new List<string>());
            if (emails.Count == 0)
            {
                MessageBox.Show("An Email address has yet to be supplied for this Contact",
                                DomainManager.Instance.Domain + " - Email Contact",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Asterisk);
                return;
            }

            Cursor.Current = Cursors.WaitCursor;
            
            // All collected addresses go to the email creator together as one array.
            OutlookEmailCreator.CreateEmail(emails.ToArray());
            
            Cursor.Current = Cursors.Default;
        }
    }
}
