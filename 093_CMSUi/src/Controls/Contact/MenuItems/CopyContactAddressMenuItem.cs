/*
 * Copies a contact's name and its address values to the clipboard as plain text. Execute loads the
 * contact by the descriptor's model and ID. GetLongAddresses then walks the contact's attributes
 * depth-first, descending into one-to-many collections. Along the way it appends to one shared
 * list each non-empty string value whose attribute model carries the LONGADDRESS role. Execute
 * then writes the name, a comma and a newline, followed by one address per line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class CopyContactAddressMenuItem : ContactMenuItem
    {
        private const string TEXT = "Copy Contact Address(es)...";

        public CopyContactAddressMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = TEXT;
        }

        /// <summary>
        /// Collects the values of all LONGADDRESS attributes, including those of nested one-to-many entries.
        /// </summary>
        /// <param name="info">An information object from a contact, or any other object.</param>
        /// <param name="emails">The list the found addresses are added to.</param>
        /// <returns>A list of e-mail texts.</returns>
        private List<string> GetLongAddresses(IDataDrivenInfo info, List<string> emails)
        {
            // Attributes are visited in their own order, and a nested collection's entries are
            // expanded where they occur. For example, a top-level address followed by two nested
            // entries with one address each gives three items in that order.
            foreach (IDataDrivenAttribute attr in info.Attributes)
            {
                // A collection value is only recursed into; the roles of the attribute holding the
                // collection are never checked.
                if (attr.Value is OneToManyCollection)
                {
                    foreach (IDataDrivenOneToManyInfo nestedInfo in (OneToManyCollection)attr.Value)
                    {
                        GetLongAddresses(nestedInfo, emails);
                    }
                }
                else
                {
                    // Values that are not strings, or are null or empty, are dropped even when the
                    // role matches.
                    if (EntityUtil.GetRoles(attr.Model).Contains(KnownContactAttributeRoles.LONGADDRESS)
                        && attr.Value is string
                        && !string.IsNullOrEmpty((string)attr.Value))
                    {
                        emails.Add((string)attr.Value);
                    }
                }
            }
            // Returns the same list it was given, which is why the recursive call above can ignore
            // the result.
            return emails;
        }

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(entityDes.ModelId, entityDes.ID);
                if (contact == null)
                {
                    // An unknown ID copies nothing and leaves the clipboard as it was.
                    return;
                }

                // Example: name "Smith" with one address "1 Main St" gives "Smith,\n1 Main St\n".
                // With no addresses, only "Smith,\n" is copied.
                StringBuilder sb = new StringBuilder();
                sb.Append(contact.Name);
                sb.Append(",\n");

                List<string> emails = GetLongAddresses(contact, new List<string>());

                foreach (string email in emails)
                {
                    sb.Append(email);
                    sb.Append("\n");
                }

                // Passing true keeps the text on the clipboard after the application exits.
                Clipboard.SetDataObject(sb.ToString(), true);
            }
            catch (Exception ex)
            {
                // Any failure is only logged; the user sees no message.
                CMSLogger.Logger.Error(ex);
            }
        }
    }
}
