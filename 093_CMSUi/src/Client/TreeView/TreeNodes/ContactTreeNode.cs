using System;
using System.Collections;
using System.Windows.Forms;

using log4net;

using CMS.Ui;
using CMS.Ui.Images;
using CMS.Ui.Controls.Contact.MenuItems;
using CMS.Ui.MenuCommands;
using CMS.Ui.Forms;
using CMS.Ui.Util;

using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Ui.Client.TreeView.TreeNodes
{
	/// <summary>
	/// ContactTreeNode represents a contact node in a tree view.
	/// </summary>
	public class ContactTreeNode : CMS.Ui.Case.TreeNodes.InfoTreeNode
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public ContactTreeNode()
		{
            this.ImageIndex = CMSImageList.Instance.Contact;
			this.SelectedImageIndex = this.ImageIndex;
		}
		
		/// <summary>
		/// Gets/sets the InfoDescriptor. 
		/// Also sets the node's text if the contact name has been set.
		/// </summary>
		public override IDDInfoDescriptor InfoDescriptor
		{
			get
			{
				return base.InfoDescriptor;
			}
			set
			{
                // A null descriptor is ignored and leaves the current descriptor and text
                // unchanged.
                if (value == null)
                {
                    return;
                }

                base.InfoDescriptor = value;

                //We need to set the Text using the name as either the name (if set) or the company name
                //The reason for company name being the overflow is that if the contact does have a full name then it will be
                //most people's preference but if they do not have a name then having their company as the header is more relevant
                IDataDrivenEntityInfoDescriptor contact = value as IDataDrivenEntityInfoDescriptor;

                if (string.IsNullOrEmpty(contact.Name))
                {
                    // With no name, a contact descriptor shows its company name; any other
                    // descriptor type keeps its empty name.
                    this.Text = contact is IContactInfoDescriptor ? ((IContactInfoDescriptor)contact).CompanyName : contact.Name;
                }
                else
                {
                    this.Text = contact.Name;
                }

                // The owning tree view is told to refresh its properties only once the node is
                // attached to one.
                if (this.TreeView != null)
                {
                    ((BaseTreeView)this.TreeView).InvalidateProperties();
                }
            }
        }
        /// <summary>
        /// Initialize
        /// </summary>
		public override void Initialize()
		{
            //Rather than simply doing what the above Setter does we need to take account of how we display the text for this InfoDesc
            IContactInfoDescriptor info = (this.InfoDescriptor as IContactInfoDescriptor);
            // Uses the name when present and falls back to the company name, matching the rule in
            // the InfoDescriptor setter.
            this.Text = (!string.IsNullOrEmpty(info.Name) ? info.Name : info.CompanyName);
        }

        /// <summary>
        /// Gets/sets the MenuCommands.
        /// </summary>
        public override ArrayList MenuCommands
        {
            get
            {
                // A fresh list is built on every read, so the setter's value is never returned by
                // this getter.
                ArrayList menuCommands = new ArrayList();
                menuCommands.Add(new OpenContactMenuItem(this.InfoDescriptor as IDataDrivenEntityInfoDescriptor));
                menuCommands.Add(new DeleteContactMenuItem(this.InfoDescriptor as IDataDrivenEntityInfoDescriptor));
                menuCommands.Add(new SeparatorMenuCommand());
                menuCommands.Add(new EmailContactMenuItem(this.InfoDescriptor as IDataDrivenEntityInfoDescriptor));
                menuCommands.Add(new CreateDiaryEntryMenuItem(this.InfoDescriptor as IDataDrivenEntityInfoDescriptor));
                menuCommands.Add(new CopyContactAddressMenuItem(this.InfoDescriptor as IDataDrivenEntityInfoDescriptor));
                return menuCommands;
            }
            set
            {
                base.MenuCommands = value;
            }
        }
        /// <summary>
        /// OnDoubleClick
        /// </summary>
        public override void OnDoubleClick()
        {
            IDataDrivenEntityInfoDescriptor info = this.InfoDescriptor as IDataDrivenEntityInfoDescriptor;
            if (info == null)
            {
                return;
            }

            // Open failures are logged and not shown, so a double-click that fails leaves the UI
            // unchanged.
            try
            {
                CMS.Ui.Diary.Contact.ContactUiController.Open(info, false);
            }
            catch (Exception ex)
            {
                CMS.Business.Util.CMSLogger.Logger.Error(ex);
            }
        }
	}
}
