/*
 * Deletes a single contact once nothing else refers to it. Execute loads the contact, takes the
 * first entry of its ENTITIES one-to-many attribute and asks EntityUtil for that entry's
 * involvements. Involvements in a "Contact" context that come from a model other than the contact
 * entity are collected, without duplicates, into a numbered list. Any such involvement stops the
 * delete and the list is shown. Otherwise, after confirmation, the contact is deleted through the
 * session and a CONTACT DELETE notification carrying its descriptor is broadcast.
 */
using System;
using System.Collections.Generic;
using System.Text;
using CMS.Business.DataDriven;
using System.Windows.Forms;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.Util;
using CMS.Ui.Notification;
using CMS.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control deleting an individual contact.
    /// </summary>
    public class DeleteContactMenuItem : ContactMenuItem
    {
        #region Construction

        public DeleteContactMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = "Delete Contact...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteContact;
        }
        
        #endregion

        #region Overrides of ToolStripItem

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursor.Current;
                IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(entityDes.ModelId, entityDes.ID);
                if (contact == null)
                    return;

                // The model maps the ENTITIES role to an attribute, and the contact is indexed by
                // that attribute.
                IDataDrivenAttribute attr = contact[contact.Model.AttributeRoles[KnownEntityAttributeRoles.ENTITIES]];

                // Only the first entry is checked. An empty collection, or a value that is not a
                // OneToManyCollection, throws here, and the catch reports that as a failed delete.
                IDataDrivenInfo mainInfo = (attr.Value as OneToManyCollection)[0];

                var entityDesc = new DataDrivenEntityInfoDescriptor(mainInfo);

                List<EntityInvolvement> list = EntityUtil.Instance.FindEntityInvolvement(entityDesc);
                Dictionary<int,EntityInvolvement> referenceTable = new Dictionary<int, EntityInvolvement>();

                StringBuilder displayNames = new StringBuilder();

                // Don't delete anything it someone is associated with this contact
                foreach (EntityInvolvement involvement in list)
                {
                    // Both comparisons ignore case. Involvements from the contact model itself are
                    // not counted, and an Id already in the table is listed once.
                    if (String.Compare(involvement.ContextType, "Contact", true) == 0
                        && String.Compare(involvement.ModelName, KnownDataDrivenEntities.CONTACT, true) != 0 &&
                        !referenceTable.ContainsKey(involvement.Id))
                    {
                        referenceTable.Add(involvement.Id, involvement);
                        if (displayNames.Length != 0) 
                            displayNames.AppendLine();
                        // The number is the table's size after the add, so lines run 1, 2, 3. For
                        // example, matches A, B, C with Ids 5, 5 and 7 produce "1: A" and "2: C"
                        // on separate lines.
                        displayNames.AppendFormat("{0}: {1}", referenceTable.Count, involvement.DisplayName);
                    }
                }

                // Any remaining reference ends the command without deleting. This message names
                // the descriptor's Name, while the confirmation below uses the loaded contact's
                // Name.
                if (referenceTable.Count != 0)
                {
                    MessageBox.Show(string.Format("Please remove '{0}' from the following involvements before attempting to delete.\n\n{1}", entityDes.Name, displayNames),
                        DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }

                // Delete everything
                if (MessageBox.Show(string.Format("Are you sure you want to Delete the Contact '{0}'?", contact.Name), 
                    DomainManager.Instance.Domain + " - Delete Contact", MessageBoxButtons.YesNo,
                    MessageBoxIcon.Warning) == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;

                    // Deletion uses the loaded contact's model name and ID, not those of the first
                    // ENTITIES entry.
                    EntityUtil.Instance.Session.Delete(contact.Model.ModelName, contact.ID);

                    // Inform the loose controls
                    EventSinkResponse.Instance.Respond(
                        new LocalObjectEventArgs(
                            EnumUtil.GetDescription(NotificationClass.CONTACT),
                            NotificationType.DELETE,
                            new DataDrivenEntityInfoDescriptor(contact)));
                }
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to delete the Contact", DomainManager.Instance.Domain + " - Delete Contact - Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Resets the cursor on every exit, including No answers and blocked deletes.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
