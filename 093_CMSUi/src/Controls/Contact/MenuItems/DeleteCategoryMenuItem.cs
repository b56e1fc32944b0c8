/*
 * Deletes the contact category behind the selected tree node, subject to three checks. Execute
 * refuses the category named "Financial Institutions". It also refuses any category that still has
 * contacts, counted through the session with a category query parameter. It then asks for
 * confirmation. Only after a Yes does it close any open details window for the category, delete
 * the category for the logged-on user and broadcast a CONTACTCATEGORY DELETE notification.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Business.DataDriven;
using CMS.Business.Domain;
using CMS.Ui.Controls.Contact.TreeNodes;
using CMS.Ui.Images;
using CMS.Ui.Util;
using CMS.Ui.Forms;
using CMS.Business.Contact;
using CMS.Business.Util;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control deletion of a contact category.
    /// </summary>
    public class DeleteCategoryMenuItem : ContactCategoryMenuItem
    {
        #region Construction
        public DeleteCategoryMenuItem(BaseTreeView innerTreeView) : base(innerTreeView)
        {
            Text = "Delete...";
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.DeleteContact;
        }

        #endregion

        #region Overrides of ToolStripItem

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                // The selected node's Tag must be a ContactCategoryInfo. A missing selection or
                // another tag type throws, and the catch below logs that and reports a failed
                // delete.
                var category = (ContactCategoryInfo)innerTreeView.SelectedNode.Tag;

                // We don't allow this one to be deleted
                if (category.Name.Equals("Financial Institutions"))
                {
                    // Reached only on an exact, case-sensitive name match; the category is left
                    // untouched.
                    MessageBox.Show(
                        "The Financial Institutions Contact Category cannot be deleted.",
                        DomainManager.Instance.Domain + " - Contact - Delete Category",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information);

                    return;
                }
                // The "OR" operator will tell the current session to use an "OR" operator in the query

                List<DDQueryParameter> queryParams = new List<DDQueryParameter>();
                // One parameter selecting contacts whose category attribute equals this category's
                // ID. Any count above zero blocks the delete; for example, a category holding 3
                // contacts stops here.
                queryParams.Add(new DDQueryParameter(KnownContactAttributeRoles.CATEGORY,category.ID," OR "," = "));
                if (EntityUtil.Instance.Session.FindCount(KnownDataDrivenEntities.CONTACT, queryParams) > 0)
                {
                    MessageBox.Show(
                        "This Contact Category cannot be deleted until all its current Contacts are deleted.",
                        DomainManager.Instance.Domain + " - Delete Contact Category",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);

                    return;
                }

                Cursor.Current = Cursor.Current;
                // Answering No returns before any change; the cursor is still reset in finally.
                if (MessageBox.Show("Are you sure you want to Delete the Contact Category '" + category.Name + "'?", DomainManager.Instance.Domain + " - Delete Contact Category",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                {
                    return;
                }

                // From here on, every step changes state, so the wait cursor covers the window
                // close, the delete and the broadcast.
                Cursor.Current = Cursors.WaitCursor;

                // Also close the category node if a wizard is open for this node
                ContactCategoryDetails currentWizard = ContactCategoryDetails.GetInstance(category);
                currentWizard.Close();

                // The notification below is sent only if this call returns without throwing.
                BusinessAdapter.Instance.ContactCategory.DeleteContactCategory(category, Authentication.Instance.LoggedOnUser);

                // Listening controls receive the category object itself as the payload.
                Ui.Notification.EventSinkResponse.Instance.Respond(
                    new Ui.Notification.LocalObjectEventArgs(Business.Notification.NotificationClass.CONTACTCATEGORY,
                                                             Business.Notification.NotificationType.DELETE,
                                                             category));
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                MessageBox.Show("Failed to delete the Contact Category", DomainManager.Instance.Domain + " - Delete Contact Category - Error",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Runs on every exit, including the early returns after each check and after a No
                // answer.
                Cursor.Current = Cursors.Default;
            }
        }

        #endregion
    }
}
