/*
 * Supplies the context-menu commands for a data-driven case: a shared base that resolves the
 * case's category and instance from its cached model, a command that opens the case, and a command
 * that deletes it. Both commands take the selected case descriptor in their constructor and store
 * it on the base, whose Category and Instance properties read that descriptor each time they are
 * asked. Delete runs a chain of checks and confirmations on the UI thread, closes any windows open
 * on the case, asks the case session to delete it and then broadcasts a CASE DELETE notification.
 */
using System;
using System.Collections;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Localisation;
using CMS.Business.Notification;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using CMS.Ui.Archive.Beta;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Forms.Doc.Booklet;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.MenuCommands
{
	/// <summary>
	/// Base for the data-driven case commands below; its lookups depend on CaseDescriptor being set
	/// first, which each constructor does.
	/// </summary>
	public abstract class ADDCaseInstanceCommand : CaseInstanceMenuCommand
	{
		#region Properties

		public string Category
		{
			get
			{
				// The model is looked up in the shared cache on every read; no descriptor, or a
				// model that is not an IDataDrivenCaseModel, yields an empty string rather than
				// null.
				if (CaseDescriptor != null)
				{
					var ddInstanceModel = DDMdlCache.Instance.GetModel(CaseDescriptor.ModelId) as IDataDrivenCaseModel;

					if (ddInstanceModel != null)
						return ddInstanceModel.Category;
				}

				return string.Empty;
			}
		}

		public string Instance
		{
			get
			{
				// Same lookup as Category but returns the model's Instance; the delete command
				// puts this value in its confirmation text.
				if (CaseDescriptor != null)
				{
					var ddInstanceModel = DDMdlCache.Instance.GetModel(CaseDescriptor.ModelId) as IDataDrivenCaseModel;

					if (ddInstanceModel != null)
						return ddInstanceModel.Instance;
				}

				return string.Empty;
			}
		}

		#endregion
	}

	/// <summary>
	/// Used to load the properties of the selected Data Driven Case Item
	/// </summary>
	public class DataDrivenPropertiesCaseCommand : ADDCaseInstanceCommand
	{
		#region Constructors

		/// <summary>
		/// Constructs a new properties case menu command 
		/// </summary>
		/// <param name="caseDes">The selected data driven case descriptor</param>
		public DataDrivenPropertiesCaseCommand(ICaseInfoDescriptor caseDes)
		{
			CaseDescriptor = caseDes;

			//Properties
			Text = Local.Instance.GetText(200076);
			ImageIndex = CMSImageList.Instance.ModifyCase;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Opens the case using the category and instance resolved from its cached model.
		/// </summary>
		public override void Execute(Object sender, EventArgs e)
		{
			DataDrivenUiUtil.OpenCase(Category, Instance, CaseDescriptor);
		}

		#endregion
	}

	/// <summary>
	/// Used to delete a data driven case item
	/// </summary>
	public class DataDrivenDeleteCaseCommand : ADDCaseInstanceCommand
	{
		#region Constructors

		/// <summary>
		/// Constructs a new delete case menu command 
		/// </summary>
		/// <param name="caseDes">The selected data driven case descriptor</param>
		public DataDrivenDeleteCaseCommand(ICaseInfoDescriptor caseDes)
		{
			CaseDescriptor = caseDes as CaseInfoDescriptor;

			// The command is enabled only when the logged-on user holds DELETE on the Cases
			// permission area, and this is decided once, at construction.
			Enabled = RoleController.Instance.HasPermission("Cases", new string[] { "DELETE" }, Authentication.Instance.LoggedOnUser.ID);

			//Delete
			Text = Local.Instance.GetText(200081);
			ImageIndex = CMSImageList.Instance.DeleteCase;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Execute the delete case command
		/// </summary>
		/// <param name="sender">The sender</param>
		/// <param name="e">The event arguments</param>
		public override void Execute(Object sender, EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// The current case is fetched from the session by ID rather than taken from the
			// descriptor, so a case that cannot be found shows the lookup failure message below.
			IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(CaseDescriptor.ID) as IDataDrivenCaseInfo;

			if (caseInfo == null)
			{
				MessageBox.Show("Failed to lookup the " + DomainManager.Instance.CaseSingular + " at this time. Please try again and if the problem persists contact a member of technical support.",
					DomainManager.Instance.Domain + " - Update",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				return;
			}

            // CanDelete is inherited; when it refuses, the command stops here without a message of
            // its own.
            if (CanDelete(caseInfo.ID) == false)
				return;

			// A case with any child IDs is refused outright; a null or empty list lets the delete
			// go on.
			ArrayList children = BusinessAdapter.Instance.Relationship.GetChildIds(caseInfo.ID);

			if (children != null && children.Count > 0)
			{
				MessageBox.Show("Cannot delete this " + DomainManager.Instance.CaseSingular + " while it contains children. Please delete all children before trying to delete the parent.",
					DomainManager.Instance.Domain + " - Cannot delete",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}

			StringBuilder message = new StringBuilder();
			message.Append("Deleting this ");
			message.Append(Instance);
			message.Append(" ");
			message.Append(DomainManager.Instance.CaseSingular);
			message.Append(" will remove all CRM, Diary, Scheduling and Document information currently held.");
			message.Append(" Are you sure you want to continue?");

			// Button2 makes No the default, so pressing Enter does not delete.
			if (MessageBox.Show(message.ToString(),
				DomainManager.Instance.Domain + " - Delete",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.No)
			{
				return;
			}

			try
			{
				// The booklet, document explorer and case form for this case are closed before the
				// delete request is sent.
				Cursor.Current = Cursors.WaitCursor;

				//Close open windows
				BookletEditor.CloseInstance(caseInfo.ID);
				DocumentExplorerForm.CloseInstance(caseInfo.ID);
				DataDrivenCaseForm.CloseInstance(caseInfo.ID);

				// A false result means the delete was refused; a message is shown and no
				// notification is sent.
				if (DDCaseMgmtSession.Session.Delete(caseInfo as ICaseInfo, Authentication.Instance.LoggedOnUser) == false)
				{
					MessageBox.Show("It was not possible to Delete the " + DomainManager.Instance.CaseSingular +
						" at this time. Please try again and if the problem persists contact a member of technical support.",
						DomainManager.Instance.Domain + " - Delete",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					return;
				}

				// Case and case-note listeners (both hear CASE) are told of the delete.
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, caseDescriptor));
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, caseDescriptor));
			}
			catch (DataDrivenVersionException ex)
			{
				MessageBox.Show(string.Format("Failed to Delete the {0} due to {1}.", DomainManager.Instance.CaseSingular, ex.Message),
					string.Format("{0} - Delete {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular),
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

				CMSLogger.Logger.Error(ex);

				// Relays the notification carried by the version exception, so other listeners
				// learn of the conflicting change.
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
				return;
			}
			catch (FaultException fex)
			{
				CMSLogger.Logger.Error(fex);
				// Service faults show their own message text, unlike the generic message in the
				// catch below.
				MessageBox.Show(string.Format("It was not possible to delete the {0} due to: {1} ", DomainManager.Instance.CaseSingular, fex.Message),
					DomainManager.Instance.Domain + " - Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			catch (Exception ex)
			{
				CMSLogger.Logger.Error(ex);
				MessageBox.Show("An unexpected problem occurred while attempting to Delete the " + DomainManager.Instance.CaseSingular +
					" at this time. Please try again and if the problem persists contact a member of technical support.",
					DomainManager.Instance.Domain + " - Delete", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			finally
			{
				// Restores the cursor on every path through the try, including the return after a
				// refused delete.
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
