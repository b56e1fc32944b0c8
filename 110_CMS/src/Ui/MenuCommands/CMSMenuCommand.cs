/*
 * Base menu item for the application's commands, built on a WinForms ToolStripMenuItem. It shares
 * one icon list, exposes its drop-down items as MenuCommands, and lets callers run it through
 * Execute or OnForceClick, both of which end in OnClick. Subclasses hook OnUpdate and
 * OnPopupStart, and can use the two permission helpers before acting.
 */
using System;
using System.Windows.Forms;

using CMS.Ui.Images;
using DevExpress.XtraBars;
using System.Drawing;
using CMS.Business.Domain;
using CMS.Config;
using CMS.Business.DataDriven;
using CMS.Ui.Util;
using CMS.Business.Security.Shared;
using CMS.Business.Util;

namespace CMS.Ui.MenuCommands
{
	public class CMSMenuCommand : ToolStripMenuItem, ICMSMenuCommand, CMS.Ui.ICommand
	{
		protected ImageList imageList = null;

		public ImageList ImageList
		{
			get
			{
				return imageList;
			}
			set
			{
				imageList = value;
			}
		}

		public ToolStripItemCollection MenuCommands
		{
			get
			{
				return DropDownItems;
			}
		}


		public bool iManagePermission() {

			// Reads a configured flag that is false when absent; when it is set, the user sees a
			// warning captioned with the current domain, and false is returned.
			bool iManageCancelled = CMSConfigurationSettings.GetConfigBoolean("cms.imanage.cancelled", false);

			if (iManageCancelled)
			{
				MessageBox.Show("This feature is not available whilst you are not logged into iManage.",
					DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}

			return true;
		}


		public CMSMenuCommand()
		{
			ImageList = CMSImageList.Instance.Icons;
			
			// Only the parameterless constructor wires DropDownOpening, so OnPopupStart runs just
			// for items built that way.
			DropDownOpening += new EventHandler(OnDropDownOpening);
		}

		public CMSMenuCommand(String text) : base(text)
		{
			ImageList = CMSImageList.Instance.Icons;
		}

		protected Image image = null;
		public override Image Image
		{ 
			get
			{
				// Caches the first image found: a base image wins, otherwise the entry at
				// ImageIndex in this command's own image list is used. An index past the list,
				// such as 3 with two images, leaves the result null. Once an image is cached,
				// later base changes are not seen unless the setter is used.
				if (base.Image != null && image == null)
				{
					image = base.Image;
					return image;
				}
				if ((image == null) && (ImageIndex != -1) && (imageList != null) && (imageList.Images.Count > ImageIndex))
				{
					image =  imageList.Images[this.ImageIndex];
					return image;
				}
				return image;
			}
			set
			{
				base.Image = image = value;
			}
		}

		private void OnItemClick(object sender, EventArgs e) 
		{
			OnClick (e);
		}

		private void OnDropDownOpening(object sender, EventArgs e)
		{
			OnPopupStart ();
		}

		public virtual void OnPopupStart()
		{
		}

        public virtual String Icon
        {
            get
            {
                return String.Empty;
            }
        }

		#region ICMSMenuCommand

		public String ID
		{
			get
			{
				// Uses the full type name, so every instance of the same command class shares one
				// ID.
				return this.GetType().ToString();
			}
		}

		public void Execute(params object[] list)
		{
			OnClick(new EventArgs());
		}

		#endregion

		string CMS.Ui.ICommand.Name
		{
			get
			{
				return this.Name;
			}
		}

		/// <summary>
		/// Raises the click event when the command is enabled; otherwise tells the user
		/// that they do not have permission to carry out the action.
		/// </summary>
		public void OnForceClick()
		{
			if (!Enabled)
			{
				MessageBox.Show("You do not have permission to carry out the requested action.", 
					"Unable to Complete Action", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
				OnClick(EventArgs.Empty);
		}

		public virtual void OnUpdate(EventArgs e) 
		{
		}


		#region iManage-Case-Specific Menu Command Permission Checks

		/// <summary>
		/// Helper method to determine how the current user can update a case.  
		/// </summary>
		/// <param name="info">Case in question</param>
		/// <returns>true or false to indicate if the case can be updated.</returns>
		public bool CheckCaseUpdateAccess(ICaseInfoDescriptor info)
		{
			bool archived = info.Closed;

			// Open cases need UPDATE on "Cases"; closed ones need UPDATE on "Cases- Edit
			// Archived". Because of short-circuiting, only the permission that matches the case's
			// state is queried.
			bool hasAccess = (archived == false && RoleController.Instance.HasPermission("Cases", new [] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID))
				|| (archived == true && RoleController.Instance.HasPermission("Cases- Edit Archived", new [] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID));

			return hasAccess;
		}

		#endregion
	}
}
