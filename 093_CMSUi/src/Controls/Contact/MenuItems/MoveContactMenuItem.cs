/*
 * Moves one or more contacts to a category or folder chosen in ContactMoveDialog. For each
 * contact, Execute reloads the stored record and deep-copies it. It rewrites the category, contact
 * type and folder attributes on the copy, and skips contacts already at the destination. It then
 * saves the copy through the entity session and raises a local update notification so contact
 * views refresh. A failed update shows a message and ends the loop; an exception is logged and
 * reported, and the cursor is reset in finally.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Util;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Client;
using CMS.Business.Domain;
using CMS.Business.Contact;
using CMS.Business.Notification;

using CMS.Ui.Forms;
using CMS.Ui.Status;
using CMS.Ui.Images;
using CMS.Ui.Controls.Archive;
using CMS.Ui.OutlookAPI;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Controls.Contact.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    public class MoveContactMenuItem : ContactMenuItem
    {
        private const string TITLE = "Move Contact...";

        /// <summary>
        /// These are the contacts Execute processes, in list order. The single-contact constructor
        /// wraps its descriptor in a one-item list.
        /// </summary>
        private List<IDataDrivenEntityInfoDescriptor> _contacts = null;

        public MoveContactMenuItem(IDataDrivenEntityInfoDescriptor entityDes)
            : base(entityDes)
        {
            Text = TITLE;
            _contacts = new List<IDataDrivenEntityInfoDescriptor>();
            _contacts.Add(entityDes);
        }

        /// <summary>
        /// This is the multi-contact form. The base gets null as its descriptor, so Execute works
        /// only from _contacts, and no image index is set.
        /// </summary>
        public MoveContactMenuItem(List<IDataDrivenEntityInfoDescriptor> contacts)
            : base(null)
        {
            _contacts = contacts;
            Text = TITLE;
        }

        public override void Execute(object sender, EventArgs e)
        {
            // The dialog is built with null. After it closes, its Category or Folder property
            // describes the target.
            ContactMoveDialog dlg = new ContactMoveDialog(null);

            // Only Cancel aborts; any other dialog result goes ahead with the move.
            if (dlg.ShowDialog() == DialogResult.Cancel)
                return;

            try
            {
                Cursor.Current = Cursors.WaitCursor;

                foreach (IDataDrivenEntityInfoDescriptor desc in _contacts)
                {
                    IDataDrivenInfo contactInfo = EntityUtil.Instance.Session.FindByPrimaryKey(desc.ModelId, desc.ID);
                    // A contact that can no longer be found ends the whole loop without a message,
                    // so contacts after it in the list are not processed.
                    if (contactInfo == null)
                        return;

                    //Copy all the Contact data to a new instance
                    IDataDrivenInfo copy = EntityUtil.DeepCopy<IDataDrivenInfo>(contactInfo);
                    
                    // A category target is checked before a folder target. If the dialog sets
                    // neither, the copy is saved with its values unchanged.
                    if (dlg.Category != null)
                    {
                        IDataDrivenAttribute categoryAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.CATEGORY, copy);
                        categoryAttribute.Value = dlg.Category.ID;

                        // The contact type attribute is optional; when it is present it takes the
                        // new category's name.
                        if(copy[KnownContactAttributeRoles.CONTACTTYPE] != null)
                            copy[KnownContactAttributeRoles.CONTACTTYPE].Value = dlg.Category.Name;

                        IDataDrivenAttribute folderAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.FOLDER, copy);
                        // Writing -1 as the folder detaches the contact from its old folder when
                        // it moves to a category.
                        folderAttribute.Value = -1;

                        //Validate the source and the destination are not the same
                        if (EntityUtil.GetAttribute(KnownContactAttributeRoles.CATEGORY, contactInfo).Value == categoryAttribute.Value)
                        {
                            //source and destination are the same... nothing to do
                            continue;
                        }
                    }
                    else if (dlg.Folder != null)
                    {
                        // The folder ID is written to the copy first, so the comparison below sees
                        // the destination on the copy and the source on the stored record.
                        IDataDrivenAttribute folderAttribute = EntityUtil.GetAttribute(KnownContactAttributeRoles.FOLDER, copy);
                        folderAttribute.Value = dlg.Folder.ID;
                        
                        //Validate the source and the destination are not the same
                        if (EntityUtil.GetAttribute(KnownContactAttributeRoles.FOLDER, contactInfo).Value == folderAttribute.Value)
                        {
                            //source and destination are the same... nothing to do
                            continue;
                        }
                        
                        // Equals is called on the copy's stored category value, so this step
                        // expects the category attribute to hold a non-null value.
                        if (!EntityUtil.GetAttribute(KnownContactAttributeRoles.CATEGORY, copy).Value.Equals(dlg.Folder.CategoryID))
                        {
                            //If the category of the destination is not the same as the origin.
                            //Set the new category for the copy before updating.
                            EntityUtil.GetAttribute(KnownContactAttributeRoles.CATEGORY, copy).Value = dlg.Folder.CategoryID;
                        }
                    }

                    //Save the changes to the data store
                    if (EntityUtil.Instance.Session.Update(ref copy) == false)
                    {
                        // The failure names the contact by its copy's name. Contacts already
                        // processed in earlier iterations remain saved.
                        MessageBox.Show(String.Format("Failed to move the Contact '{0}'.", copy.Name), 
                                        String.Format("{0} - Move Contact", DomainManager.Instance.Domain),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);

                        return;
                    }
                    
                    //Need to respond to notification to update the UI for the changes that have been made.
                    EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(EnumUtil.GetDescription(NotificationClass.CONTACTCATEGORY), NotificationType.UPDATE, new DataDrivenEntityInfoDescriptor(copy)));
                }
            }
            catch (Exception ex)
            {
                // The cursor is reset before the message box so the error is not shown under a
                // wait cursor; finally resets it again.
                CMSLogger.Logger.Error(ex);
                Cursor.Current = Cursors.Default;
                MessageBox.Show("Failed to Move the Contact.", String.Format("{0} - Move Contact", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
