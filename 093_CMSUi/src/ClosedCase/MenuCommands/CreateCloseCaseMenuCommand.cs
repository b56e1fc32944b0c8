/*
 * Closes (archives) a case from a menu. The constructor enables the command from the "Cases-
 * Archive" READ permission and shows it according to the "cms.archive.enabled" setting. Execute
 * runs a fixed chain of blocking checks: unmet undertakings, checked-out documents, open child
 * cases, pending work item entries, billable disbursements, running workflows and an open
 * properties form. The first check that fails shows a message and returns. If all pass, a
 * close-case plugin closes the case when one is present and the case is not already closed.
 * Otherwise the user confirms the archive attributes in a form, the business layer closes the case
 * and a CASE UPDATE notification is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Doc;
using CMS.Business.Localisation;
using CMS.Business.Domain;
using CMS.Business.Exceptions;
using CMS.Business.Notification;
using CMS.Business.Plugin;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Security.Shared;
using CMS.Ui.Case.MenuCommands;
using CMS.Ui.ClosedCase.Details;
using CMS.Ui.ClosedCase.Wizards;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Desktop;
using CMS.Ui.Images;
using CMS.Ui.Notification;
using CMS.Ui.Util;

using CMS.Business;
using CMS.Config;
using CMS.Ui.Plugin;

namespace CMS.Ui.ClosedCase.MenuCommands
{
	/// <summary>
	/// Summary description for CreateCloseCaseMenuCommand.
	/// </summary>
	public class CreateCloseCaseMenuCommand : CaseMenuCommand
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="CreateCloseCaseMenuCommand"/> class.
		/// </summary>
		/// <param name="caseDes">The CaseInfoDescriptor</param>
		public CreateCloseCaseMenuCommand(ICaseInfoDescriptor caseDes) : base()
		{
			this.Text = Local.Instance.GetText(200082);
			// Evaluated once at construction for the user logged on at that moment; later role
			// changes do not alter an existing command.
			this.Enabled =  RoleController.Instance.HasPermission("Cases- Archive", new string[] { "READ" }, Authentication.Instance.LoggedOnUser.ID);
			ImageIndex = CMSImageList.Instance.CloseCase;
			caseDescriptor = caseDes;
            // Defaults to visible when the setting is absent.
            Visible = CMSConfigurationSettings.GetConfigBoolean("cms.archive.enabled", true);
		}

		/// <summary>
		/// Close Case command.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		public override void Execute(object sender, EventArgs e)
		{
			// With no descriptor there is nothing to close, so the user is told and no checks run.
			if (caseDescriptor == null)
			{
				MessageBox.Show(Local.Instance.GetText(200111, DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			try
			{
				// Every return inside this try passes through the finally below, which restores
				// the cursor, so the explicit resets before some returns are not required.
				Cursor.Current = Cursors.WaitCursor;
				// Counts undertakings for this case under the "oe.case" key that are not complied
				// with; any positive count blocks closing and is shown in the message.
				int holdoutCount = BusinessAdapter.Instance.Undertaking.GetNotCompliedWithCount(caseDescriptor.ID, "oe.case");
				if (holdoutCount > 0)
				{
					MessageBox.Show(Local.Instance.GetText(200126, holdoutCount.ToString(), DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Cursor.Current = Cursors.Default;
					return;
				}

				// Documents still checked out block closing; for example a count of 2 is reported
				// as "2" in message 200127.
				int checkedOutDocumentCount = DocumentMgmtSessionSingleton.MasterSession.GetCheckedOutDocumentCount(caseDescriptor.ID);
				if (checkedOutDocumentCount > 0)
				{
					MessageBox.Show(Local.Instance.GetText(200127, checkedOutDocumentCount.ToString(), DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					Cursor.Current = Cursors.Default;
					return;
				}

				// check if any child cases are open
				ArrayList childIds = BusinessAdapter.Instance.Relationship.GetChildIds(CaseDescriptor.ID);
				// A null or empty list means the case has no children, so the loop is skipped.
				if (childIds != null && childIds.Count != 0)
				{
					foreach (int childId in childIds)
					{
						ICaseInfoDescriptor cid = BusinessAdapter.Instance.Case.GetCaseDescriptorById(childId);
						// A child whose descriptor cannot be found is treated like an open child
						// and blocks closing; the first such child ends the check.
						if (cid == null || !cid.Closed)
						{
							MessageBox.Show("Please close all contained child " + DomainManager.Instance.CasePlural + " before attempting to close the parent.",
								DomainManager.Instance.Domain + " - Cannot close", MessageBoxButtons.OK, MessageBoxIcon.Information);
							return;
						}
					}
				}

				// check time entries - no draft entries allowed
				var nbPasActions = GetPendingWorkItemEntriesCount(CaseDescriptor.ID);
				// The count comes from the first installed work item entries plugin, so with no
				// plugin it is 0 and this check always passes.
				if (nbPasActions > 0)
				{
					MessageBox.Show("Please finalise all pending time entries before attempting to close the matter.",
						DomainManager.Instance.Domain + " - Cannot close", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// check disbursements - no draft entries allowed
				int nbOfActions = GetBillableDisbursementCount(CaseDescriptor.ID);
				// As with time entries, the count is 0 when no disbursements plugin is installed.
				if (nbOfActions > 0)
				{
					MessageBox.Show("A matter cannot be archived having Billable disbursements.",
						DomainManager.Instance.Domain + " - Cannot close", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				// Check Workflows
				try
				{
					// Workflows are checked only when the workflow feature session answers the
					// ping. Any exception in this block is caught and ignored, and closing carries
					// on.
					if (SessionResolver.PingSession("WorkflowFeatureSession"))
					{
						List<WorkflowInstanceInfo> m_Workflows = BusinessAdapter.Instance.Workflow.GetInstances(caseDescriptor);
						int count = 0;
						foreach (WorkflowInstanceInfo workflow in m_Workflows)
						{
							// Only running instances count, and only those whose source object has
							// the same model id as this case, compared case-insensitively.
							if ((String.Compare(caseDescriptor.ModelId, workflow.SourceObject.ModelId, true) == 0) && (workflow.State == WorkflowInstanceState.Running))
							{
								count++;
							}
						}
						if (count > 0)
						{
							MessageBox.Show(Local.Instance.GetText(200128, count.ToString(), DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return;
						}
					}
				}
				catch (Exception)
				{
				}

				// find instance of closed case form

				IDataDrivenCaseInfo caseInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(CaseDescriptor.ID) as IDataDrivenCaseInfo;
				// The "as" cast gives null both when no case is found and when the case is not
				// data-driven; either way closing stops.
				if (caseInfo == null)
				{
					MessageBox.Show(string.Format("It was not possible to find the {0}", DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				DataDrivenCaseForm ddcf = DataDrivenCaseForm.Form(caseInfo);
				// An open properties form for this case must be closed first; it is brought
				// forward for the user unless it has already been disposed.
				if (ddcf != null && DesktopMdiParent.Instance.MdiParent.Contains(ddcf))
				{
					if (!ddcf.IsDisposed)
					{
						ddcf.BringToFront();
					}
					MessageBox.Show(string.Format("Please close the {0} properties form before attempting to archive.", DomainManager.Instance.CaseSingular), DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				ddcf = null; // just in case

				// close the case
				if (!CaseDescriptor.Closed && CloseCasePluginManager.Instance.PluginPresent)
				{
					// use the plugin method
					CloseCasePluginManager.Instance.Plugin.Close(CaseDescriptor);
				}
				else
				{
					// standard close

					// ensure that a clean closing date attribute exists - this work around
					// exists because the closing date attribute name varies.
					List<string> attributeSubset = new List<string>();


					// Collects the names of attribute models whose "common.archived.attribute"
					// setting equals "True" in any letter case; models without the key are left
					// out. Only these attributes appear in the form below.
					foreach (IDataDrivenAttributeModel attribModel in caseInfo.Model.AttributeModels)
					{
						bool attribOfInterest = (attribModel.Attributes.ContainsKey("common.archived.attribute") && String.Compare(attribModel.Attributes.GetString("common.archived.attribute", bool.FalseString), bool.TrueString, true) == 0);
						if (attribOfInterest)
						{
							attributeSubset.Add(attribModel.Name);
						}
					}
					// The attribute flagged as the archive status is optional; the status step is
					// skipped when it is missing or has no value.
					IDataDrivenAttribute attributeStatus = caseInfo["archive.status.attribute"];
					if (attributeStatus != null && attributeStatus.Value != null)
					{
						string status = attributeStatus.Value as string;
						string nextStatus = attributeStatus.Model.Attributes.GetString("archive.status.value", string.Empty);
						// The status is preset to the configured "archive.status.value" unless
						// that value is empty or the current status is exactly "Completed" or "Not
						// Proceeding". For example "Active" with next value "Archived" becomes
						// "Archived", while "Completed" stays as it is.
						if (!string.IsNullOrEmpty(nextStatus) && String.Compare(status, "Completed") != 0 && String.Compare(status, "Not Proceeding") != 0)
						{
							// updates the attribute so it appears correctly in the next screen
							attributeStatus.Value = nextStatus;
						}
					}

                    // The form edits the same case object. SetDirty marks it as changed, so the
                    // user can confirm without editing anything.
                    DataDrivenForm ddf = new DataDrivenForm();
					ddf.AttributeSubset = attributeSubset;
					ddf.DataDrivenInfo = caseInfo;
					ddf.SetDirty();
					ddf.StartPosition = FormStartPosition.CenterParent;
					// Cancel stops here before the case is closed, but the status value preset
					// above stays on the in-memory case object.
					if (ddf.ShowDialog() == DialogResult.Cancel)
					{
						return;
					}
					caseInfo = ddf.DataDrivenInfo as IDataDrivenCaseInfo;


					// The out parameter replaces caseInfo with the case returned by the close
					// operation.
					BusinessAdapter.Instance.Case.CloseCase(caseInfo, out caseInfo, Authentication.Instance.LoggedOnUser);

                    //reset Descriptor data
                    ICaseInfoDescriptor c = new CaseInfoDescriptor(caseInfo);
					// The descriptor is built from the returned case and then forced to Closed, so
					// listeners of the notification see the case as closed.
					c.Closed = true;
                    
					// notify
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, c));
				}
				Cursor.Current = Cursors.Default;
			}

			catch (Exception ex)
			{
				// The failure is logged and the exception message is shown to the user; the case
				// may not have been closed.
				CMSLogger.Logger.Error(ex);
				MessageBox.Show(@"Failed to Close the " + DomainManager.Instance.CaseSingular + @" due to: " + ex.Message, DomainManager.Instance.Domain + @" - Close " + DomainManager.Instance.CaseSingular + @" - Error", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Loads plugins that implement IWorkItemEntriesPlugin and asks only the first one for the
		/// count. It returns 0 when none are found or when the first entry does not implement the
		/// interface.
		/// </summary>
		private int GetPendingWorkItemEntriesCount(int matterId)
		{
			int iPending = 0;

			PluginManager mgr = new PluginManager();
			mgr.InterfacePlugin = true;
			mgr.PluginType = typeof(IWorkItemEntriesPlugin);

			ArrayList plugins = mgr.GetPlugins();
			if (plugins != null && plugins.Count > 0)
			{
				IWorkItemEntriesPlugin pluginNew = plugins[0] as IWorkItemEntriesPlugin;
				if (pluginNew != null) { iPending = pluginNew.GetPendingWorkItemEntriesCount(matterId); }
			}
			return iPending;
		}

		/// <summary>
		/// Same lookup as GetPendingWorkItemEntriesCount, but for IDisbursementsPlugin and its
		/// billable disbursement count.
		/// </summary>
		private int GetBillableDisbursementCount(int matterId)
		{
			int iPending = 0;

			PluginManager mgr = new PluginManager();
			mgr.InterfacePlugin = true;
			mgr.PluginType = typeof(IDisbursementsPlugin);

			ArrayList plugins = mgr.GetPlugins();
			if (plugins != null && plugins.Count > 0)
			{
				IDisbursementsPlugin pluginNew = plugins[0] as IDisbursementsPlugin;
				if (pluginNew != null) { iPending = pluginNew.GetBillableDisbursementsCount(matterId); }
			}
			return iPending;
		}
	}
}
