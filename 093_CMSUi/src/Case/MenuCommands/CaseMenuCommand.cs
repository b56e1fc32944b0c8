/*
 * Provides the base for case menu commands, plus a diary submenu. CaseMenuCommand holds the case
 * descriptor that each command works on and wires its abstract Execute to Click when constructed,
 * so a subclass only supplies Execute and sets CaseDescriptor. The category and instance bases add
 * a TreeView slot. The instance base also offers CanDelete, which runs a fixed chain of checks and
 * stops with a message box at the first one that fails. CaseDiaryMenuCommand fills its own
 * MenuCommands with create commands for the case, and enables each one by the logged-on user's
 * CREATE permission.
 */
using System;
using System.Collections.Generic;

using CMS.Ui.Util;
using CMS.Ui.Images;
using CMS.Ui.MenuCommands;
using CMS.Ui.Client.MenuItems;
using CMS.Business.Localisation;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using CMS.Business.Doc;
using CMS.Business.Domain;
using CMS.Business.Security.Shared;
using CMS.Business.Util;
using System.Windows.Forms;
using CMS.Config;

namespace CMS.Ui.Case.MenuCommands
{
	/// <summary>
	/// Base class for Case Menu Command implementations. Describes the structure.
	/// </summary>
	public abstract class CaseMenuCommand : CMSMenuCommand
	{
		/// <summary>
		/// Case the command acts on; it stays null until a subclass constructor or caller sets
		/// CaseDescriptor, and CanDelete and Execute implementations read it.
		/// </summary>
		protected ICaseInfoDescriptor caseDescriptor = null;
		protected CaseMenuCommand()
		{
			// Clicking any derived command runs its Execute override; subclasses never subscribe
			// to Click themselves.
			this.Click += new EventHandler(Execute);
		}
		public ICaseInfoDescriptor CaseDescriptor
		{
			get
			{
				return caseDescriptor;
			}
			set
			{
				caseDescriptor = value;
			}
		}

        /// <summary>
        /// Checks to see if iManage has failed at any point. 
        /// If it has, then tell the user to log back in again.
        /// </summary>
        public bool iManageAllowed()
        {
            // The setting defaults to false when absent, so the feature is allowed unless the flag
            // has been set to true.
            if (CMSConfigurationSettings.GetConfigBoolean("cms.imanage.cancelled", false) == true)
            {
                MessageBox.Show("This feature is not available whilst you are not logged into iManage.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }
		
		/// <summary>
		/// Each concrete command puts its click behaviour here; it receives the same sender and
		/// args as the Click event.
		/// </summary>
		abstract public void Execute(object sender, EventArgs e);
	}

	/// <summary>
	/// Base class for Case Category related commands
	/// </summary>
	public abstract class CaseCategoryMenuCommand : CaseMenuCommand
	{
		private System.Windows.Forms.TreeView treeView = null;
		protected CaseCategoryMenuCommand()
		{
		}
		public System.Windows.Forms.TreeView TreeView
		{
			get
			{
				return treeView;
			}
			set
			{
				treeView = value;
			}
		}
		/// <summary>
		/// Concrete category commands prepare themselves from the client provider here.
		/// </summary>
		public abstract void Initialize(IClientProvider clientProvider);
		/// <summary>
		/// Clicking a category command does nothing unless a subclass overrides this.
		/// </summary>
		public override void Execute(object sender , EventArgs e)
		{
		}
	}

	/// <summary>
	/// Base class for Case Instance related commands
	/// </summary>
	public abstract class CaseInstanceMenuCommand : CaseMenuCommand
	{
		private System.Windows.Forms.TreeView treeView = null;
		protected CaseInstanceMenuCommand()
		{
		}
		public System.Windows.Forms.TreeView TreeView
		{
			get
			{
				return treeView;
			}
			set
			{
				treeView = value;
			}
		}

		/// <summary>
		/// Checks the selected case to see that it is ok to delete it.
		/// </summary>
		/// <param name="caseId">the case Id</param>
		/// <returns>ok to delete</returns>
		protected bool CanDelete(int caseId)
		{
			// An invalid id fails at once with a log warning only; the user sees no message for
			// this case.
			if (caseId == InfoBase.INVALID_ID) 
			{
				CMSLogger.Logger.Warn("Cannot validate delete as the caseid is invalid");
                return false;
			}

            //Undertakings not complied with
            int notCompliedWithCount = BusinessAdapter.Instance.Undertaking.GetNotCompliedWithCount(caseDescriptor.ID, "oe.case");
            // Any outstanding undertaking blocks the delete; the count is inserted into the
            // localised message text.
            if (notCompliedWithCount > 0)
            {
                string info = string.Format(Local.Instance.GetText(200114), notCompliedWithCount);
                MessageBox.Show(info, DomainManager.Instance.Domain + " - Close " + DomainManager.Instance.CaseSingular + " - Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The cursor is reset here so a wait cursor set by the caller does not stay on
                // while the information box is shown.
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
                return false;
            }

            //Workflows            
            try
            {
                // Workflows are only checked when the workflow session answers; any exception in
                // this block is caught and ignored, and the checks go on to documents.
                if (SessionResolver.PingSession("WorkflowFeatureSession"))
                {
                    List<WorkflowInstanceInfo> workflowInstances = BusinessAdapter.Instance.Workflow.GetInstances(caseDescriptor);
                    int workflows = 0;
                    foreach (WorkflowInstanceInfo wf in workflowInstances)
                    {
                        // Only instances whose source model matches the case's model, compared
                        // case-insensitively, are counted, and only those still Running. For
                        // example, two running matches and one completed instance give workflows =
                        // 2.
                        if (string.Compare(caseDescriptor.ModelId, wf.SourceObject.ModelId, true) == 0)
                        {
                            if (wf.State == WorkflowInstanceState.Running)
                            {
                                workflows++;
                            }
                        }

                    }

                    if (workflows > 0)
                    {
                        // Placeholder {2} adds the plural "s" and {3} picks "is" or "are": 1 gives
                        // "There is currently 1 running Workflow", 2 gives "There are currently 2
                        // running Workflows".
                        MessageBox.Show(String.Format("Before this {0} can be deleted please ensure all Workflows have been completed. " +
                            "There {3} currently {1} running Workflow{2}.", DomainManager.Instance.CaseSingular, workflows,
                                (workflows == 1 ? string.Empty : "s"), (workflows == 1 ? "is" : "are")), String.Format("{0} - Delete {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return false;
                    }
                }
            }
            catch (Exception)
            {
            }

            // The first document owned by anyone other than the logged-on user stops the delete; a
            // case with no documents passes this check.
            List<IDocumentInfo> docs = BusinessAdapter.Instance.Document.GetDocuments(caseDescriptor);
			foreach(IDocumentInfo doc in docs)
			{
				if (doc.Owner != Authentication.Instance.LoggedOnUser.ID)
				{
                    MessageBox.Show("In order to Delete this " + DomainManager.Instance.CaseSingular + " you must first be the owner of all the contained documents. Please first Check-Out all documents before attempting to continue with the Delete.", DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					return false;		
				}
			}
			// Reached only when the id is valid, no undertaking is outstanding, no running
			// workflow was counted, and the user owns every document.
			return true;
		}
	}

	/// <summary>
	/// Diary menu command class
	/// </summary>
	public class CaseDiaryMenuCommand : CaseMenuCommand
	{
		/// <summary>
		/// Builds the submenu in this order: the reminder command first, then the create commands
		/// from the dictionary, then the new note command last.
		/// </summary>
		public CaseDiaryMenuCommand(ICaseInfoDescriptor caseDes)
		{
			this.Text = Local.Instance.GetText(200022);
			this.ImageIndex = CMSImageList.Instance.Diary;
			this.CaseDescriptor = caseDes;

			//add the case reminder
			CreateReminderMenuCommand createReminderMenuCommand = new CreateReminderMenuCommand(caseDes);
			this.MenuCommands.Add(createReminderMenuCommand);

            //iterate through CMS item types that can be created from a case
            Dictionary<string, CMSMenuCommand> commands = new Dictionary<string, CMSMenuCommand>();
			// Each dictionary key doubles as the role key given to the CREATE permission check
			// below.
			commands["CallLogs"] = new CreateCallLogMenuCommand(caseDes);
			commands["Appointments"] = new CreateAppointmentMenuCommand(caseDes);

			//only offer create timesheet pop-up if timesheets are in use
			if (CMSConfigurationSettings.GetConfigBoolean("cms.use.timesheets", true))
			{
				commands["Timesheets"] = new CreateTimesheetMenuCommand(caseDes);
			}

			foreach(string key in commands.Keys)
			{
				this.MenuCommands.Add(commands[key]);
				// All keys set above are non-empty, so every dictionary command gets a permission
				// check; the reminder and note commands are never disabled here.
				if (String.IsNullOrEmpty(key)) //Leave the command as it is if role key is null or empty.
				{
				}
				else
				{
					commands[key].Enabled = RoleController.Instance.HasPermission(key, new string[]{"CREATE"}, Authentication.Instance.LoggedOnUser.ID);
				}
			}

			//add new case history						
			AddCaseHistoryMenuCommand addHistoryMenuCommand = new AddCaseHistoryMenuCommand(caseDes);
			this.MenuCommands.Add(addHistoryMenuCommand);
		}
		/// <summary>
		/// Clicking the diary entry itself does nothing; the actions live in its sub-commands.
		/// </summary>
		public override void Execute(object sender, EventArgs e)
		{
		}
	}
}
