/*
 * Saves a data-driven case from its open form while a progress dialog is shown, then decides which
 * window to show next. Run builds the progress window, starts a pool thread that animates it and
 * an STA thread that performs the save, and blocks in the modal dialog until the save ends. The
 * two workers share the caseSaved flag: the save sets it in its finally block and the animation
 * loop watches it to end the dialog. The save thread also replaces caseInfo with the saved, latest
 * or null case, and Run calls PostAction only when that field is non-null afterwards.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Forms;
using CMS.Ui.Notification;
using CMS.Ui.Util;

namespace CMS.Ui.DataDriven.MenuCommands
{
	/// <summary>
	/// Executes the "StandardSave Action" which will save changes made to the
	/// Data Case model before closing the associated Case Form.
	/// </summary>
	public class _StandardCaseUpdateAction
	{
		#region Properties

		/// <summary>
		/// The Case on which the save is performed.
		/// </summary>
		public IDataDrivenCaseInfo Case
		{
			get
			{
				return caseInfo;
			}
			set
			{
				caseInfo = value;
			}
		}

		#endregion

		#region Data Members

		/// <summary>
		/// Set by _SaveCase when it finishes, on any path, and polled by _ShowProgress to stop the
		/// animation; Run clears it around the dialog.
		/// </summary>
		private bool caseSaved = false;
		/// <summary>
		/// Replaced by the save thread with the outcome of the save; null means PostAction is
		/// skipped.
		/// </summary>
		private IDataDrivenCaseInfo caseInfo = null;
		/// <summary>
		/// The form being saved; its change tracking is switched off during the save and its
		/// CloseOnAccept flag steers PostAction.
		/// </summary>
		private DataDrivenCaseForm form = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="form">The Case Form whose changes are saved</param>
		/// <param name="caseInfo">The Case Object on which the save is to be performed</param>
		public _StandardCaseUpdateAction(DataDrivenCaseForm form, IDataDrivenCaseInfo caseInfo)
		{
			this.form = form;
			this.caseInfo = caseInfo;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Run the save actions.
		/// </summary>
		public bool Run()
		{
			var progress = new ProgressWindow();
			progress.DialogResult = DialogResult.None;
			progress.CanCancel = false; //Cannot support Aborting when perhaps Cannot get off the data driven case form

			progress.Text = string.Format("Saving {0}", caseInfo.Name);

			var state = new object[] { progress };

			// Animation runs on a pool thread and the save on its own STA thread, since the save
			// may open message boxes and a modal merge form; both receive the same state array
			// holding the progress window.
			ThreadPool.QueueUserWorkItem(_ShowProgress, state);

			Thread saveThread = new Thread(_SaveCase);
			saveThread.SetApartmentState(ApartmentState.STA);
			saveThread.Start(state);

			try
			{
				caseSaved = false;
				// Blocks here until the progress dialog closes, which follows the save thread
				// setting caseSaved.
				progress.ShowDialog();

				if (caseInfo != null)
					PostAction();

			}
			finally
			{
				caseSaved = false;
			}

			// Returns true whatever the outcome of the save.
			return true;
		}

		/// <summary>
		/// Saves the Case.
		/// </summary>
		/// <param name="data">State holding the progress window.</param>
		private void _SaveCase(object data)
		{
			ProgressWindow progress = null;

			try
			{
				progress = (data as object[])[0] as ProgressWindow;

				// Without a progress window caseInfo is nulled, so PostAction will not run.
				if (progress == null)
				{
					caseInfo = null;
					return;
				}

				progress.SetText(string.Format("Saving {0}", caseInfo.Name));

				try
				{
					// Change tracking stays off while attributes are stripped and restored; the
					// finally below clears IsDirty and turns tracking back on whatever the
					// outcome.
					form.UnregisterFromChanges();

					//Strip out all attributes the back end will not accept
					var attributes = new Dictionary<string, IDataDrivenAttribute>(StringComparer.OrdinalIgnoreCase);
					// Mandatory attributes are always sent; context attributes join them only when
					// at least one of them is dirty, and then the case client attribute is sent
					// too.
					var preserve = new List<string>(EntityUtil.MANDATORY_ATTRIBUTES);
					var context = EntityUtil.ContextAttributes(caseInfo);

					foreach (string attribute in context)
					{
						var attr = EntityUtil.GetAttribute(attribute, caseInfo);

						if (attr != null && attr.IsDirty)
						{
							preserve.AddRange(context);
							preserve.Add(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE);
							break;
						}
					}

					// An attribute is held back when it is clean, not in the preserve list and not
					// always available. Example: with a dirty Status and a clean Notes, Notes goes
					// into attributes and is removed, so the update sends Status plus the
					// preserved set.
					foreach (string attrib in caseInfo.AttributePairs.Keys)
					{
						if (!caseInfo[attrib].IsDirty && !EntityUtil.IsAttribute(preserve, caseInfo.AttributePairs[attrib]) &&
							!EntityUtil.IsAlwaysAvailable(caseInfo.AttributePairs[attrib].Model))
						{
							attributes[attrib] = caseInfo[attrib];
						}
					}

					foreach (string key in attributes.Keys)
					{
						caseInfo.AttributePairs.Remove(key);
					}

					try
					{
						ICaseInfo temp = caseInfo as ICaseInfo;

						// Update may replace temp with the case the back end returns; a false
						// result nulls caseInfo so no form action follows.
						if (DDCaseMgmtSession.Session.Update(ref temp, Authentication.Instance.LoggedOnUser) == false)
						{
							MessageBox.Show("It was not possible to Update the " + DomainManager.Instance.CaseSingular +
								" at this time. Please try again and if the problem persists contact a member of technical support.",
								DomainManager.Instance.Domain + " - Update",
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

							caseInfo = null;
							return;
						}

						caseInfo = temp as IDataDrivenCaseInfo;

						//Down clean any dirty flags that were not part of the data we just saved
						foreach (var attr in caseInfo.AttributePairs.Keys)
						{
							// Every attribute of the returned case is marked clean, then the
							// held-back attributes are put back so the form again holds the full
							// case.
							caseInfo.AttributePairs[attr].IsDirty = false;
						}

						foreach (var key in attributes.Keys)
						{
							caseInfo.AttributePairs[key] = attributes[key];
						}
					}
					catch (DataDrivenVersionException ex)
					{
						//Failed to save changes, reopen the form & updated the case with dirty attributes
						CMSLogger.Logger.Error(ex);

						// Looks up the user named in the conflict so the messages can say who made
						// the other change.
						var user = UserMgmtSingleton.Session.GetUserByID(ex.UserId);

						// Checks run in order: deletion, change of archive state, move to another
						// client, conversion to another category or instance; each shows a
						// message, relays the exception's notification and stops before any merge.
						if (ex.NotificationType == NotificationType.DELETE)
						{
							MessageBox.Show(string.Format("'{0}' has been deleted by '{1}', it will not be possible to save your changes.", caseInfo.Name, user.FriendlyName),
								string.Format("{0} - Update {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular),
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
							return;
						}

						if ((caseInfo as ICaseInfo).Closed != (ex.Desc as ICaseInfoDescriptor).Closed)
						{
							MessageBox.Show(string.Format("The archive state of '{0}' has been changed by '{1}', it will not be possible to save your changes.", caseInfo.Name, user.FriendlyName),
								string.Format("{0} - Update {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular),
								MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
							return;
						}

						var latest = DDCaseMgmtSession.Session.GetCaseByCaseID(caseInfo.ID) as IDataDrivenCaseInfo;

						if (latest.ClientId != caseInfo.ClientId)
						{
							MessageBox.Show(string.Format("'{0}' has been moved by '{1}', please reopen the {2} before attempting to save your changes",
								caseInfo.Name, user.FriendlyName, DomainManager.Instance.CaseSingular),
								string.Format("{0} - Update {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

							// For a move or a conversion, caseInfo becomes the latest copy, so
							// PostAction works with that copy.
							caseInfo = latest;

							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
							return;
						}

						if (string.Compare(latest.Category, caseInfo.Category, true) != 0 ||
							string.Compare(latest.Instance, caseInfo.Instance, true) != 0)
						{
							MessageBox.Show(string.Format("'{0}' has been converted by '{1}' to {2} {3}, please reopen the {4} before attempting to save your changes",
								caseInfo.Name, user.FriendlyName, latest.Category, latest.Instance, DomainManager.Instance.CaseSingular),
								string.Format("{0} - Update {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

							caseInfo = latest;

							EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
							return;
						}

						// Keyed by attribute name ignoring case; each entry holds the user's own
						// value for an attribute they changed that now differs from the latest
						// copy.
						var alternatives = new Dictionary<string, List<object>>(StringComparer.OrdinalIgnoreCase);

						foreach (var attribute in caseInfo.Attributes)
						{
							var latestAttr = EntityUtil.GetAttribute(attribute.Model.Name, latest);

							//Was attribute updated ?
							if (attribute.IsDirty &&
								latestAttr != null &&
								!EntityUtil.ValuesMatch(attribute.Value, latestAttr.Value))
							{
								//Yes, record alternative
								alternatives[attribute.Model.Name] = new List<object>() { attribute.Value };
							}

							//Update timestamp
							if (EntityUtil.IsAttribute(new List<string>() { "timestamp", KnownEntityAttributeRoles.TIMESTAMP }, attribute))
							{
								EntityUtil.SetAttributeValue(attribute.Model.Name, caseInfo, attribute.Value);
							}
						}

						//ask the user what to do with the change(s)
						if (alternatives.Count > 0 &&
							MessageBox.Show(string.Format("Failed to update '{0}' due to a previous update by '{1}'. Would you like to merge your changes?",
							caseInfo.Name, user.FriendlyName),
							string.Format("{0} - Update {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular),
							MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
						{
							//Merge differences into latest
							caseInfo = latest;

							//Prompt the user here so the form is not left open on Update failing
							DataDrivenCaseForm form = new DataDrivenCaseForm();

							// The merge form opens on the latest copy with the user's values
							// offered as alternatives; Accept is enabled from the start and closes
							// the form.
							form.AcceptText = "Merge";
							form.CancelText = "Cancel";
							form.AlwaysWarnOnClose = true;
							form.StartPosition = FormStartPosition.CenterScreen;
							form.Case = caseInfo;

							if (alternatives.Count > 0)
							{
								form.Alternatives = alternatives;
							}

							// Enable the Accept button by default
							form.AcceptEnabled = true;
							form.CloseOnAccept = true;

							// Cancel leaves caseInfo as the latest copy, so PostAction shows it
							// without the user's changes.
							if (form.ShowDialog() == DialogResult.Cancel)
							{
								return;
							}

							caseInfo = form.Case;

							//Set the case again...
							ICaseInfo temp = form.Case as ICaseInfo;

							// The merged case is sent as a second update; on failure caseInfo
							// stays as the merge form's case.
							if (DDCaseMgmtSession.Session.Update(ref temp, Authentication.Instance.LoggedOnUser) == false)
							{
								MessageBox.Show("It was not possible to Update the " + DomainManager.Instance.CaseSingular +
									" at this time. Please try again and if the problem persists contact a member of technical support.",
									DomainManager.Instance.Domain + " - Update",
									MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

								return;
							}

							caseInfo = temp as IDataDrivenCaseInfo;
						}
						else
						{
							//No, reopen form
							caseInfo = latest;
						}
					}
				}
				catch (DataDrivenVersionException ex)
				{
					// A version conflict raised outside the inner handler, including one from the
					// merge update, is reported here and its notification relayed.
					MessageBox.Show(string.Format("Failed to Update the {0} due to {1}.", DomainManager.Instance.CaseSingular, ex.Message),
						string.Format("{0} - Update {1}", DomainManager.Instance.Domain, DomainManager.Instance.CaseSingular),
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					CMSLogger.Logger.Error(ex);

					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
					return;
				}
				catch (Exception ex)
				{
					//Failed to save changes, cancel and let the forms ObjectManager do its job
					MessageBox.Show(ex.Message, string.Format("{0} - Update", DomainManager.Instance.Domain), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					// Any other failure nulls caseInfo so Run skips PostAction.
					caseInfo = null;
					return;
				}
				finally
				{
					form.IsDirty = false;
					form.RegisterForChanges();
				}

				// Reached only when no branch above returned; it announces whichever case caseInfo
				// now holds: saved, latest or merged.
				ICaseInfoDescriptor caseInfoDescriptor = new CaseInfoDescriptor(caseInfo);

				EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(NotificationClass.CASE, NotificationType.UPDATE, caseInfoDescriptor));
			}
			catch (Exception ex)
			{
				caseInfo = null;
				//Failed to save changes, cancel and let the forms ObjectManager do its job
				CMSLogger.Logger.Error(ex);
				// The progress window owns this message box so it appears above it.
				MessageBox.Show(progress, ex.Message, DomainManager.Instance.Domain, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			finally
			{
				//Dismiss the progress indicator
				caseSaved = true;
			}
		}

		/// <summary>
		/// Shows the progress indicator.
		/// </summary>
		/// <param name="data">State holding the progress window.</param>
		private void _ShowProgress(object data)
		{
			var progress = (data as object[])[0] as ProgressWindow;

			if (progress == null || progress.IsAborting || progress.IsDisposed)
			{
				return;
			}

			// i cycles 0 to 98, one step every 300 ms: on reaching 99 it wraps to 0, so one sweep
			// of the 100-step bar takes about 29.7 seconds and repeats until the save ends.
			int i = 0, steps = 100;

			progress.Begin(i, steps);

			while (true)
			{
				if (i == steps - 1)
				{
					i = 0;
				}

				// Exits when the save has finished, the dialog was accepted, or the window is
				// aborting or disposed; End is skipped on a disposed window.
				if (caseSaved || progress.DialogResult == DialogResult.OK || progress.IsAborting || progress.IsDisposed)
				{
					if (progress.IsDisposed == false)
					{
						progress.End();
					}

					break;
				}

				progress.StepTo(i++);
				Thread.Sleep(300);
			}
		}

		/// <summary>
		/// Chooses what to show after a save; Run calls it only when caseInfo is non-null.
		/// </summary>
		private void PostAction()
		{
			try
			{
				Cursor.Current = Cursors.WaitCursor;

				// When the accounts explorer supplies a menu command, the case form is closed and
				// that command is force-clicked for the saved case.
				if (AccountsExplorerMenuFactory.Instance.HasMenuCommand)
				{
					//The posts commands in FormActionFactory will handle fixing up forms...
					DataDrivenCaseForm.CloseInstance(caseInfo.ID);
					AccountsExplorerMenuFactory.Instance.GetAccountMenuCommand(new CaseInfoDescriptor(caseInfo)).OnForceClick();
				}
				else if (!form.CloseOnAccept)
				{
					// When the form does not close on accept, an open form for the case is
					// refreshed and brought forward, or the case is reopened if none is open; when
					// it does close on accept, nothing further is shown.
					var iForm = DataDrivenCaseForm.Instance(caseInfo);

					if (iForm == null)
					{
						//Form for case not found, reopen...
						DataDrivenUiUtil.OpenCase(caseInfo);
					}
					else
					{
						iForm.Case = caseInfo;
						iForm.BringToFront();
					}
				}
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}

		#endregion
	}
}
