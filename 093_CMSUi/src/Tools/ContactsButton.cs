/*
 * Tool snap-in that opens a contact viewer as an MDI child of the desktop. It is offered only when
 * the legacy contacts view is switched on by configuration.
 */
namespace CMS.Ui.Tools
{
	using System;
	using System.Windows.Forms;
	using CMS.Business.Security.Shared;
	using CMS.Config;
	using CMS.Ui.Controls.Contact.Viewers;
	using CMS.Ui.Forms.Contacts;
	using CMS.Ui.SnapIn;
	using CMS.Ui.Util;
	using CMS.Util;

	public class ContactsButton : AToolSnapIn
	{
		#region constructor
		public ContactsButton()
		{			
		}
		#endregion

		#region IToolSnapIn implementation
	
		public override string Title => "Contacts";

		/// <summary>
		/// Group 1 with importance 4; the other tool buttons here use group 1 with importances 1,
		/// 2, 3 and 5.
		/// </summary>
		public override int Group => 1;

		public override int Importance => 4;

		public override string IconName => "Contacts";

		/// <summary>
		/// Four checks must all pass. cms.obsolete.contacts.view must be set (default false), and
		/// the contact model must be deployed. The logged-on user, not userInfo, needs READ on the
		/// model name, and cms.contacts.display must not be off (default true).
		/// </summary>
		public override bool IsSupported(CMS.Business.User.IUserInfo userInfo)
		{
			//First check whether the configuration allows the old Contact to be loaded
			if (!CMSConfigurationSettings.GetConfigBoolean("cms.obsolete.contacts.view",false))
				return false;

			//Does the contact model exist?
			 var contactModel = CMS.Business.DataDriven.DDMdlCache.Instance.GetModel(CMS.Business.DataDriven.KnownDataDrivenEntities.CONTACT );
			 if (contactModel == null)
			{
				 CMS.Business.Util.CMSLogger.Logger.Error("The contact model is not deployed therefore the Contact Button is not visible");
				return false;
			}
			return (RoleController.Instance.HasPermission(contactModel.ModelName, new[] {"READ"}, Authentication.Instance.LoggedOnUser.ID)
					 && CMSConfigurationSettings.GetConfigBoolean("cms.contacts.display", true));
		}

		public override bool Invoke(CMS.Business.User.IUserInfo userInfo, Form mdiParent)
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				Form contactViewer = null;

				// cms.use.old.contact.navigator (default false) picks the older ContactViewer;
				// otherwise the card viewer is used.
				if (CMSConfigurationSettings.GetConfigBoolean("cms.use.old.contact.navigator", false))
				{
					contactViewer = ContactViewer.ShowInstance();
					
				}
				else
				{
					contactViewer = ContactCardViewer.ShowInstance();
				}

				// The parent comes from the desktop singleton, not the mdiParent argument.
				contactViewer.MdiParent = Desktop.DesktopMdiParent.Instance.MdiParent;
				contactViewer.Show();

				Cursor.Current = Cursors.Default;
			}
			catch(Exception exc)
			{
				CMS.Business.Util.CMSLogger.Logger.Error(exc);
				MessageBox.Show("An unexpected error occurred while laoding the contact viewer", CMS.Business.Domain.DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			return true;
		}
		#endregion

	}
}
