using System;
using System.Windows.Forms;

using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven;
using CMS.Ui.Images;
using CMS.Business.Localisation;
using CMS.Ui.MenuCommands;
using CMS.Ui.Notification;
using CMS.Ui.Util;
using CMS.Ui.Case.Wizards;
using CMS.Ui.Case.Forms;
using CMS.Config;
using CMS.Business.Notification;
using CMS.Business.Domain;

namespace CMS.Ui.Case.MenuCommands
{
    /// <summary>
    /// BaseMenuCommand for all Case History Menu Commands
    /// </summary>
    public abstract class CaseHistoryMenuCommands : CaseMenuCommand
    {
        /// <summary>
        /// Constructor
        /// </summary>
        protected CaseHistoryMenuCommands()
        {
        }
    }


    /// <summary>
    /// Add a new Case History
    /// </summary>
    public class AddCaseHistoryMenuCommand : CaseHistoryMenuCommands
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseDes">descriptor of the case to have the note added to</param>
		public AddCaseHistoryMenuCommand(ICaseInfoDescriptor caseDes)
		{
			// Opens the note wizard in add mode for the given case.
			this.Text = "New Note...";
			CaseDescriptor = caseDes;
			this.ImageIndex = CMSImageList.Instance.ShowHistory;
		}
		
		/// <summary>
		/// Called when this menu command is clicked to add a case history to the 
		/// database and update case history with addition
		/// </summary>
		/// <param name="sender">sender of command</param>
		/// <param name="e">args the command</param>
		public override void Execute(object sender, EventArgs e)
		{
			// The dialog result is ignored here. The wizard saves the note and sends the
			// notification itself.
			CaseNoteWizard wizard = new CaseNoteWizard();
			wizard.CaseDescriptor = this.CaseDescriptor;
			wizard.StartPosition = FormStartPosition.CenterParent;
			wizard.ShowDialog();
		}
	}

	/// <summary>
	/// Open Case History
	/// </summary>
	public class OpenCaseHistoryMenuCommand : CaseHistoryMenuCommands
	{
		CaseHistoryInfo noteInfo = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseDes">descriptor of the case the note belongs to</param>
		public OpenCaseHistoryMenuCommand(ICaseInfoDescriptor caseDes, CaseHistoryInfo noteInfo)
		{
			this.Text = "Open Note...";
			CaseDescriptor = caseDes;
			this.noteInfo = noteInfo;
			this.ImageIndex = CMSImageList.Instance.ShowHistory;
		}
		
		/// <summary>
		/// Called when this menu command is clicked to show the case history note
		/// </summary>
		/// <param name="sender">sender of command</param>
		/// <param name="e">args the command</param>
		public override void Execute(object sender, EventArgs e)
		{
			// Shows the note in CaseNoteForm. This command has no audit check, so audit notes can
			// be opened here.
			CaseNoteForm form = new CaseNoteForm();
			form.Note = noteInfo;
			form.StartPosition = FormStartPosition.CenterParent;
			form.ShowDialog();
		}
	}

	/// <summary>
	/// Delete Case History
	/// </summary>
	public class DeleteCaseHistoryMenuCommand : CaseHistoryMenuCommands
	{
		CaseHistoryInfo noteInfo = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseDes">descriptor of the case the note belongs to</param>
		public DeleteCaseHistoryMenuCommand(ICaseInfoDescriptor caseDes, CaseHistoryInfo noteInfo)
		{
			this.Text = "Delete Note";
			CaseDescriptor = caseDes;
			this.noteInfo = noteInfo;
			this.ImageIndex = CMSImageList.Instance.ShowHistory;
		}
		
		/// <summary>
		/// Called when this menu command is clicked to remove a case history from the 
		/// database after confirmation and notify listeners of the removal
		/// </summary>
		/// <param name="sender">sender of command</param>
		/// <param name="e">args the command</param>
		public override void Execute(object sender, EventArgs e)
		{
			// Audit notes are system records and can never be deleted from here.
			if (noteInfo.IsAudit)
			{
				//Inform the user they cannot delete an audit note.
				MessageBox.Show("This Note is a system audit note and therefore cannot be Deleted.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else if (MessageBox.Show("Are you sure you want to delete this Case Note?",
				DomainManager.Instance.Domain + " - Confirm Delete",
				MessageBoxButtons.YesNo,
				MessageBoxIcon.Question,
				MessageBoxDefaultButton.Button2) == DialogResult.Yes)
			{
				// Listeners are told only after the remove call returns. If the remove throws, no
				// Deleted notice is sent.
				BusinessAdapter.Instance.CaseHistory.RemoveCaseHistory(noteInfo);
				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.DELETE, noteInfo));
			}
		}
	}

	/// <summary>
	/// Modify Case History
	/// </summary>
	public class ModifyCaseHistoryMenuCommand : CaseHistoryMenuCommands
	{
		CaseHistoryInfo noteInfo = null;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="caseDes">descriptor of the case the note belongs to</param>
		public ModifyCaseHistoryMenuCommand(ICaseInfoDescriptor caseDes, CaseHistoryInfo noteInfo)
		{
			this.Text = "Modify Note...";
			CaseDescriptor = caseDes;
			this.noteInfo = noteInfo;
			this.ImageIndex = CMSImageList.Instance.ShowHistory;
		}
		
		/// <summary>
		/// Called when this menu command is clicked to modify an existing case history
		/// </summary>
		/// <param name="sender">sender of command</param>
		/// <param name="e">args the command</param>
		public override void Execute(object sender, EventArgs e)
		{
			// Audit notes are refused here as well. The message text says "Deleted" even though
			// this command modifies the note.
			if (noteInfo.IsAudit)
			{
				//Inform the user they cannot edit an audit note.
				MessageBox.Show("This Note is a system audit note and therefore cannot be Deleted.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				CaseNoteWizard wizard = new CaseNoteWizard();
				wizard.CaseDescriptor = this.CaseDescriptor;
				// Note has to be set after CaseDescriptor so that the wizard enters modify mode
				// holding this note.
				wizard.Note = noteInfo;
				wizard.StartPosition = FormStartPosition.CenterParent;
				wizard.ShowDialog();
			}
		}
	}
}
