/*
 * Opens an existing contact. Execute loads the contact by the descriptor's model and ID and passes
 * it to ContactUiController.Open with false as the second argument. It then refreshes the
 * properties view when one was given at construction. A NotAuthorizedException produces a
 * permissions warning; any other failure produces an error message and a log entry.
 */
using System;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Ui.Controls.Contact.Viewers;
using CMS.Business.Exceptions;
using CMS.Business.Domain;
using CMS.Ui.Diary.Contact;
using CMS.Business.Util;
using System.Windows.Forms;

namespace CMS.Ui.Controls.Contact.MenuItems
{
    /// <summary>
    /// Methods and values to control opening an individual contact.
    /// </summary>
    public class OpenContactMenuItem : ContactMenuItem
    {
        #region Data Members

        /// <summary>
        /// The properties grid view that holds all items that can be viewed in properties.
        /// </summary>
        private IContactPropertiesView _propertiesView = null;

        #endregion

        #region Construction

        public OpenContactMenuItem(IDataDrivenEntityInfoDescriptor entityDes) : base(entityDes)
        {
            Text = MENU_TEXT;
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.OpenContact;
        }

        /// <summary>
        /// Same as the other constructor, but also keeps a view that is refreshed after a
        /// successful open.
        /// </summary>
        public OpenContactMenuItem(IDataDrivenEntityInfoDescriptor entityDes, IContactPropertiesView propView)
            : base(entityDes)
        {
            _propertiesView = propView;
            Text = MENU_TEXT;
            ImageIndex = CMS.Ui.Images.CMSImageList.Instance.OpenContact;
        }

        #endregion

        #region Overrides of ToolStripItem

        public override void Execute(object sender, EventArgs e)
        {
            try
            {
                IDataDrivenInfo contact = EntityUtil.Instance.Session.FindByPrimaryKey(entityDes.ModelId, entityDes.ID);
                // An unknown ID returns silently, with no message and no refresh.
                if (contact == null)
                    return;
                // If this call throws, the properties view is not refreshed.
                ContactUiController.Open( contact, false );

                if (_propertiesView != null)
                    _propertiesView.RefreshProperties();
            }
            catch (NotAuthorizedException)
            {
                // Permission failures are shown to the user but not logged.
                MessageBox.Show("You do not have permissions to edit this object.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unexpected error occurred.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Error);
                CMSLogger.Logger.Error(ex);
            }
        }

        #endregion


        /// <summary>
        /// Static, so it is initialised before either constructor reads it, even though it is
        /// declared after them.
        /// </summary>
        private static string MENU_TEXT = "Open Contact...";
    }
}
