/*
 * Hosts a data-driven case editor inside a matter edit view and ties it to the host's matter edit
 * events. When the host reports a matter, its ID is mapped to a case and that case is loaded into
 * the embedded editor, once. Closing asks before dropping unsaved edits. Committing validates,
 * runs the accept path and then reloads the matter for the host. Accept sends only changed,
 * required or dependent attributes, handles version conflicts by reporting them or offering a
 * merge, and rebinds the editor to the resulting case in its finally block, while ddInfo keeps the
 * last loaded or saved case for cancel.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library.Views;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.Security.Shared;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Ui.DataDriven.Forms;
using CMS.Ui.Notification;
using CMS.Business.Domain;
using CMS.Business.Notification;
using CMS.Ui.Util;
using IxmeVex.Jalravel.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using EventArgs = System.EventArgs;
using CMS.Business;

namespace CMS.EvlaLin.UI.Views {
	[SmartPart]
	public class MatterDataDrivenControl : BaseView {

		public static readonly string TITLE = "Matter Properties";
		/// <summary>
		/// The embedded editor is created in the constructor but only added to this view's Controls
		/// in OnLoad.
		/// </summary>
		private IntegratedDataDrivenCaseControl control; 
		private FormWindowState lastWindowState = FormWindowState.Minimized;
		private System.Drawing.Size lastWindowSize = System.Drawing.Size.Empty;
		/// <summary>
		/// Exposes the embedded editor under its base type; the commit handler reads IsDirty
		/// through it after running accept.
		/// </summary>
		public CMS.Ui.DataDriven.Forms.DataDrivenCaseControlEx DataDrivenControl {
			get{ return control; }
		}
		/// <summary>
		/// Case as last loaded or saved; cancel rebinds the editor to it, so it is reassigned
		/// whenever a new case is shown or saved.
		/// </summary>
		private IDataDrivenCaseInfo ddInfo;
		private bool dirty;
		/// <summary>
		/// Set on the first title change so the asterisk is appended only once; nothing in this
		/// class clears it.
		/// </summary>
		private bool titleChanged;

		private ITimesheetInfo timesheetInfo;
		private bool activating;
		
		/// <summary>
		/// Makes the base validation and the accept and cancel handlers callable from outside, so
		/// the host's commit event can run them without the editor's own buttons.
		/// </summary>
		private class IntegratedDataDrivenCaseControl : DataDrivenCaseControlEx {
			public bool Validate(){ return RunValidation(); }
			public void AcceptButtonClicked(object sender, System.EventArgs e){ AcceptButton_Click(sender, e); }
			public void CancelButtonClicked(object sender, System.EventArgs e){ CancelButton_Click(sender, e); }

			public IntegratedDataDrivenCaseControl() : base() { }
		}

		/// <summary>
		/// Only the editor's events are wired here; docking and sizing wait for OnLoad, when this
		/// view has a size to copy.
		/// </summary>
		public MatterDataDrivenControl() : base() {
			control = new IntegratedDataDrivenCaseControl();
			control.TitleText = TITLE;
			control.AcceptClicked += new EventHandler(OnAcceptClicked);
			control.CancelClicked += new EventHandler(OnCancelClicked);
			control.DirtyEvent += new EventHandler(OnChangedMade);
			control.TitleChanged += new EventHandler(OnTitleChanged);
			control.InitialisationCompleted += new EventHandler(OnInitialisationCompleted);
		}

		/// <summary>
		/// Sizes the view to its content: the height is the lowest bottom edge of any child control
		/// across all panels plus the form padding. For example, a control at Y 120 with height 25
		/// gives 145 plus the padding. With no child controls the height is 0, and the 200 by 200
		/// minimum set next is the floor.
		/// </summary>
		private void OnInitialisationCompleted(object sender, EventArgs e) {
			int height = 0;
			foreach(DataDrivenPanel panel in control.DataDrivenPanels) {
				foreach(System.Windows.Forms.Control c in panel.Controls) {
					int y = c.Location.Y + c.Height + DataDrivenForm.FORM_MINIMUM_PADDING;
					height = height < y ? y : height;
				}
			}
			this.Size = new System.Drawing.Size(this.Width, height);
			this.MinimumSize = new System.Drawing.Size(200, 200);
		}

		protected override void OnLoad(EventArgs e) {
			base.OnLoad(e);
			// AutoDraw is switched on before the editor is added; layout is suspended so the size
			// copy, add and dock are laid out together.
			control.AutoDraw = true;
			control.SuspendLayout();
			control.Size = this.Size;
			this.Controls.Add(control);
			control.Dock = DockStyle.Fill;
			control.ResumeLayout();
		}

		private bool dragResize = false;

		/// <summary>
		/// Redraws the editor only when the size really changed since the last event and the view
		/// is not being disposed; errors are logged rather than thrown out of the layout event.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e) {
			try {
				base.OnSizeChanged(e);
				if (dragResize) { return; }
				if (control != null && !Disposing && !IsDisposed && lastWindowSize != this.Size) { control.Draw(); }
				// Recorded after the check, so a later event with the same size skips Draw.
				lastWindowSize = this.Size;
			}catch(Exception ex) {
				CMS.Business.Util.CMSLogger.Logger.Error(ex);
			}

		}

		/// <summary>
		/// Marks the window title as modified once; the update is marshalled with Invoke when the
		/// event arrives off the parent's UI thread.
		/// </summary>
		private void OnTitleChanged(object sender, EventArgs e) {
			if(titleChanged){
				return;
			}
			titleChanged = true;
			if(control.Parent != null){
				if(control.Parent.InvokeRequired){
					control.Parent.Invoke(new Action(UpdateTitle));
				}else{
					UpdateTitle();
				}
			}
		}

		/// <summary>
		/// Sets dirty once, and only while the editor has a parent; earlier events are ignored.
		/// </summary>
		private void OnChangedMade(object sender, EventArgs e) {
			if(dirty || control.Parent == null){ return; }
			dirty = true;
		}

		/// <summary>
		/// Appends an asterisk, so 'Matter Properties' becomes 'Matter Properties*'.
		/// </summary>
		private void UpdateTitle(){
			if(control.Parent != null){
				control.Parent.Text = string.Format("{0}*", control.Parent.Text);
			}
		}

		/// <summary>
		/// Discards edits by rebinding the editor to ddInfo and resets the parent's title to TITLE.
		/// </summary>
		private void OnCancelClicked(object sender, EventArgs e) {
			try {
				Cursor.Current = Cursors.WaitCursor;
				control.Case = ddInfo;
				control.IsDirty = false;
				dirty = false;
				if(control.Parent != null){ control.Parent.Text = TITLE; }
			} finally {
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Saves the edited case. Change tracking is off for the whole save and turned back on in
		/// the finally block. info ends as the case the editor is rebound to: the saved case, the
		/// server's copy after a move, conversion or merge conflict, or the local case when the
		/// save fails or the case was deleted or its archive state changed.
		/// </summary>
		private void OnAcceptClicked(object sender, EventArgs e) {
			control.UnregisterFromChanges();
			ICaseInfo info = control.Case as ICaseInfo;
			Dictionary<string, IDataDrivenAttribute> clearedAttributes = new Dictionary<string, IDataDrivenAttribute>(StringComparer.CurrentCultureIgnoreCase);

			#region Recalculate Dependents
			// Mandatory attributes are always sent. If any context attribute is dirty, all context
			// attributes and the client role attribute are sent too; the loop stops at the first
			// dirty one.
			List<string> dependents = new List<string>(EntityUtil.MANDATORY_ATTRIBUTES);
			List<string> contextAttributeNames = EntityUtil.ContextAttributes(info as IDataDrivenCaseInfo);
			foreach(string attributeName in contextAttributeNames) {
				IDataDrivenAttribute attribute = EntityUtil.GetAttribute(attributeName, info as IDataDrivenCaseInfo);
				if(attribute != null && attribute.IsDirty) {
					dependents.AddRange(contextAttributeNames);
					dependents.Add(KnownClientAttributeRoles.CASE_CLIENT_ATTRIBUTE);
					break;
				}
			}

			// For each attribute, the calculated attributes depending on it come from the cache,
			// or else from scanning text formatters that name the key.
			ConcurrentDictionary<string, List<string>> cached = CalculatedAttributeValidatorCache.DependencyAttributes(info as IDataDrivenCaseInfo, false);
			foreach(string key in (info as IDataDrivenCaseInfo).AttributePairs.Keys) {
				List<string> cachedCalculated = cached.ContainsKey(key) ? cached[key] : new List<string>();
				if(cachedCalculated.Count == 0) {
					foreach(IDataDrivenAttribute childAttribute in (info as IDataDrivenCaseInfo).Attributes) {
						if(childAttribute.Model != null
						   && childAttribute.Model.AttributeFormatter != null
						   && childAttribute.Model.AttributeFormatter is IAttributeTextFormatter
						   && (childAttribute.Model.AttributeFormatter as IAttributeTextFormatter).AttributeModelNames.Contains(key)
						   && !cachedCalculated.Contains(childAttribute.Model.Name)) {
							cachedCalculated.Add(childAttribute.Model.Name);
						}
					}
				}

				// An attribute is left out only if it is clean, not in dependents, not always
				// available and feeds no calculated attribute. For example, a clean attribute that
				// no formatter names is cleared; the same attribute is kept once any formatter
				// lists it.
				if(!(info as IDataDrivenCaseInfo)[key].IsDirty &&
				   !EntityUtil.IsAttribute(dependents, (info as IDataDrivenCaseInfo).AttributePairs[key], false) &&
				   !EntityUtil.IsAlwaysAvailable((info as IDataDrivenCaseInfo).AttributePairs[key].Model) &&
				    // If the attribute being inspected is the dependency of another calculated attribute (ie. it plays a role in a calculation)
				   cachedCalculated.Count == 0) {
					clearedAttributes[key] = (info as IDataDrivenCaseInfo)[key];
				}
			}
			#endregion

			// The cleared attributes are taken out of the case before Update so that only changed
			// or dependent values go to the server. They are put back unless a version conflict replaces the case.
			foreach(string key in clearedAttributes.Keys) {
				(info as IDataDrivenCaseInfo).AttributePairs.Remove(key);
			}

			// Looked up before the update, while info is still the local case.
			IDataDrivenAttribute timestamp = EntityUtil.GetAttribute(new List<string>(new string[] { "timestamp", "oe.timestamp" }), info as IDataDrivenCaseInfo);
			bool failed = false;

			try {
				ICaseInfo current = null;
				// A false result is a refusal without a conflict; failed keeps the editor dirty
				// after the finally block.
				if(!DDCaseMgmtSession.Session.Update(info, out current)) {
					MessageBox.Show(
						string.Format("It was not possible to Update the {0} at this time. Please try again and if the problem persists contact a member of technical support.",
				              DomainManager.Instance.CaseSingular),
				     string.Format("{0} - Update", DomainManager.Instance.Domain),
				     MessageBoxButtons.OK,
				     MessageBoxIcon.Asterisk);
					foreach(string key in clearedAttributes.Keys) {
						(info as IDataDrivenCaseInfo).AttributePairs[key] = clearedAttributes[key];
					}
					failed = true;
					return;
				}

				// On success the editor is bound to the case returned by the server, whose dirty
				// flags are then cleared.
				info = current;
				control.Case = ddInfo = info as IDataDrivenCaseInfo;
				
				#region Restore Cleared Client Specific Values
				foreach(string attributeName in (info as IDataDrivenCaseInfo).AttributePairs.Keys) {
					(info as IDataDrivenCaseInfo).AttributePairs[attributeName].IsDirty = false;
				}
				// Cleared values are put back on this success path and when the save fails. Every conflict path
				// replaces info with server data instead.
				foreach(string key in clearedAttributes.Keys) {
					(info as IDataDrivenCaseInfo).AttributePairs[key] = clearedAttributes[key];
				}
				#endregion
				// Publishes a case update notification with a descriptor of the newly saved case.
				EventSinkResponse.Instance.Respond(
					new LocalObjectEventArgs(NotificationClass.CASE,
					                         NotificationType.UPDATE,
					                         new CaseInfoDescriptor(ddInfo)));

			} catch(DataDrivenVersionException ex) {
				// Another user changed the case; the user lookup serves only the messages. An
				// exception thrown inside this handler is not caught by the general handler below,
				// but the finally block still runs.
				CMSLogger.Logger.Error(ex);
				IUserInfo user = UserMgmtSingleton.Session.GetUserByID(ex.UserId);
				// A delete or an archive-state change can't be saved over: the conflict
				// notification is re-published and the local case stays bound, with failed left
				// false so the editor ends clean.
				if(ex.NotificationType == NotificationType.DELETE) {
					MessageBox.Show(string.Format("'{0}' has been deleted by '{1}', it will not be possible to save your changes.",
					                              info.Name,
					                              user.FriendlyName),
					                string.Format("{0} - Update {1}",
					              DomainManager.Instance.Domain,
					              DomainManager.Instance.CaseSingular),
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Asterisk);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
					return;
				} else if(info.Closed != (ex.Desc as ICaseInfoDescriptor).Closed) {
					MessageBox.Show(string.Format("The archive state of '{0}' has been changed by '{1}', it will not be possible to save your changes.",
					                              info.Name,
					                              user.FriendlyName),
					                string.Format("{0} - Update {1}",
					              DomainManager.Instance.Domain,
					              DomainManager.Instance.CaseSingular),
					                MessageBoxButtons.OK,
					                MessageBoxIcon.Asterisk);
					EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
					return;
				}else {
					// The full current case is needed to compare client, category, instance and
					// attribute values with the local copy.
					ICaseInfo currentInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(info.ID); // Get ALL Attributes
					// A move to another client or a conversion to another category or instance
					// ends the save; the server copy is bound, dropping local edits.
					if(currentInfo.ClientId != info.ClientId ) {
						MessageBox.Show(string.Format("'{0}' has been moved by '{1}', please reopen the {2} before attempting to save your changes",
						                              info.Name,
						                              user.FriendlyName,
						                              DomainManager.Instance.CaseSingular),
						                string.Format("{0} - Update {1}",
						              DomainManager.Instance.Domain,
						              DomainManager.Instance.CaseSingular),
						                MessageBoxButtons.OK,
						                MessageBoxIcon.Asterisk);
						info = currentInfo;
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
						return;
					}else if(string.Compare(currentInfo.Category, info.Category, true) != 0 || string.Compare(currentInfo.Instance, info.Instance, true) != 0) {
						MessageBox.Show(string.Format("'{0}' has been converted by '{1}' to {2} {3}, please reopen the {4} before attempting to save your changes",
						                              info.Name,
						                              user.FriendlyName,
						                              currentInfo.Category,
						                              currentInfo.Instance,
						                              DomainManager.Instance.CaseSingular),
						                string.Format("{0} - Update {1}",
						              DomainManager.Instance.Domain,
						              DomainManager.Instance.CaseSingular),
						                MessageBoxButtons.OK,
						                MessageBoxIcon.Asterisk);
						info = currentInfo;
						EventSinkResponse.Instance.Respond(new LocalObjectEventArgs(ex.NotificationClass, ex.NotificationType, ex.Desc));
						return;
					}else {
						// Collects, by attribute name, the local value of each attribute the user
						// changed that now differs from the server value; these become the merge
						// alternatives.
						Dictionary<string, List<object>> alternatives = new Dictionary<string, List<object>>(StringComparer.CurrentCultureIgnoreCase);
						foreach(IDataDrivenAttribute attribute in (info as IDataDrivenCaseInfo).Attributes) {
							IDataDrivenAttribute current = EntityUtil.GetAttribute(attribute.Model.Name, currentInfo as IDataDrivenCaseInfo);
							if(attribute.IsDirty && current != null && !EntityUtil.ValuesMatch(attribute.Value, current.Value)) {
								alternatives[attribute.Model.Name] = new System.Collections.Generic.List<object>(new object[] { attribute.Value });
							}
							if(EntityUtil.IsAttribute(new List<string>(new string[] { "timestamp", "oe.timestamp" }), attribute, false) && timestamp != null) {
								timestamp.Value = attribute.Value;
							}
						}
						// The merge dialog appears only when at least one change differs and the
						// user answers Yes; otherwise the server copy replaces the local edits.
						if(alternatives.Count != 0 &&
						   MessageBox.Show(string.Format("Failed to update '{0}' due to a previous update by '{1}'. Would you like to merge your changes?",
						                                 info.Name,
						                                 user.FriendlyName),
						                   string.Format("{0} - Update {1}",
						              DomainManager.Instance.Domain,
						              DomainManager.Instance.CaseSingular),
						                   MessageBoxButtons.YesNo,
						                   MessageBoxIcon.Question) == DialogResult.Yes) {
							info = currentInfo;
							// The merge form shows the server case with the local values as
							// alternatives; accepting saves the merged case, cancelling leaves the
							// server copy bound.
							DataDrivenCaseForm alternativesForm = new DataDrivenCaseForm();
							alternativesForm.AcceptText = "Merge";
							alternativesForm.CancelText = "Cancel";
							alternativesForm.AlwaysWarnOnClose = true;
							alternativesForm.StartPosition = FormStartPosition.CenterScreen;
							alternativesForm.Case = info as IDataDrivenCaseInfo;
							if(alternatives.Count != 0) { alternativesForm.Alternatives = alternatives; }
							alternativesForm.AcceptEnabled = true;
							alternativesForm.CloseOnAccept = true;
							if(alternativesForm.ShowDialog() != DialogResult.Cancel) {
								info = alternativesForm.Case as ICaseInfo;
								ICaseInfo updated = null;
								// A failed merge save sets failed, so the editor stays dirty on
								// the case taken from the merge form.
								if(!DDCaseMgmtSession.Session.Update(info, out updated)) {
									MessageBox.Show(
										string.Format("It was not possible to Update the {0} at this time. Please try again and if the problem persists contact a member of technical support.",
								              DomainManager.Instance.CaseSingular),
								     string.Format("{0} - Update",
								                   DomainManager.Instance.Domain),
								     MessageBoxButtons.OK,
								     MessageBoxIcon.Asterisk);
									failed = true;
									return;
								}
								info = updated;
							}
						}else {
							info = currentInfo;
						}
					}

				}
			} catch(Exception ex) {
				// Any other error sets failed, so the editor stays dirty on whatever case info
				// holds.
				CMSLogger.Logger.Error(ex);
				failed = true;
				if(info != null) {
					foreach(string key in clearedAttributes.Keys) {
						(info as IDataDrivenCaseInfo).AttributePairs[key] = clearedAttributes[key];
					}
				}
				System.Windows.Forms.MessageBox.Show(ex.Message,
				                DomainManager.Instance.Domain,
				                MessageBoxButtons.OK,
				                MessageBoxIcon.Warning);
			} finally {
				// This always runs, even on a failed Update or a return. It rebinds the control to
				// info, clears the dirty state unless the save failed, and re-registers for changes that were unregistered
				// at the start of accept. A name lookup failure must not break the close.
				control.Case = ddInfo = info as IDataDrivenCaseInfo;
				control.IsDirty = failed;
				dirty = failed;
				control.RegisterForChanges();
				if(control.Parent != null) {
					try {
						control.Parent.Text = info.Name;
					} catch(Exception) { }
				}
			}
		}

		[CommandHandler("MatterManagePermissions")]
		public void OnMatterManagePermission(object sender, EventArgs e){
		}

		[EventSubscription("BusinessCore.MatterEditMatterChanged", ThreadOption.UserInterface)]
		public void OnMatterChanged(object sender, LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter> e) {
			int? id = IntegrationService.GetJalravelID("Matter", e.Data.MatterID );
			if(id == null || control.Case != null) { return; }
			ICaseInfoDescriptor descriptor = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(id.Value);
			if(descriptor == null) {
				// A mapped ID with no case descriptor is treated as a data error and thrown.
				throw new ApplicationException(string.Format("Accounts Matter ID {0} is mapped to Documents Matter ID {1}, but it cannot be found in the Documents database", e.Data.MatterID, id));
			}
			// Read-only when the user lacks the Cases UPDATE permission, or when the case is
			// archived and the user lacks the archived-case UPDATE permission.
			control.DisplayOnly = (descriptor.Closed && !RoleController.Instance.HasPermission("Cases- Edit Archived", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID)) ||
			                      !RoleController.Instance.HasPermission("Cases", new string[] { "UPDATE" }, Authentication.Instance.LoggedOnUser.ID);
			IDataDrivenModel model = DDMdlCache.Instance.GetModel(descriptor.ModelId);
			if(model != null) {
				control.ShowCloseButton = false;
				// With more than one group only the first group's attributes are requested; with
				// zero or one group null is passed.
				List<string> groupAttributes = model.Groups.Count <= 1 ? null : EntityUtil.GetGroupAttributes(model, model.Groups[0], true);
				control.Case = ddInfo = DDCaseMgmtSession.Session.GetCaseByCaseID(descriptor.ID, groupAttributes, true);
			} else {
				// Without a cached model the case is loaded by ID alone and ShowCloseButton is
				// left as it was.
				control.Case = ddInfo = CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseByCaseID((int)id) as IDataDrivenCaseInfo;
			}
		}

		[EventSubscription("BusinessCore.MatterEditQueryClose", ThreadOption.UserInterface)]
		public void OnMatterEditClosing(object sender, CancelEventArgs e){
			if(control.IsDirty){
				if(control.WarnOnClose && CMS.Business.Case.DDCaseMgmtSession.Session.GetCaseDescriptorById(control.DataDrivenInfo.ID) != null) {
					if(MessageBox.Show("Closing this matter will result in your changes being lost. Are you sure you want to close without saving?",
					                   this.Text,
					                   MessageBoxButtons.YesNo,
					                   MessageBoxIcon.Question,
					                   MessageBoxDefaultButton.Button2)!=DialogResult.Yes){
						e.Cancel = true;
						return;
					}
				}
			}
			if(control != null) { control.UnregisterFromChanges(); }
		}

		[EventSubscription("BusinessCore.MatterEditMatterCommitting", ThreadOption.UserInterface)]
		public void OnMatterCommitting(object sender, MatterCommittingEventArgs e){
			// Always lets the host go on to commit; the save itself runs in the commit handler.
			e.Cancel = false;
		}
		
		/// <summary>
		/// These properties are filled by the CompositeUI container through ServiceDependency.
		/// </summary>
		[ServiceDependency]
		public IBusinessCoreClientService BusinessCoreService { get; set; }

		[ServiceDependency]
		public IIntegrationService IntegrationService { get; set; }

		[ServiceDependency]
		public LANBEREX.SmartClient.Infrastructure.Interface.Services.IActionCatalogService ActionCatalog { get; set; }

		/// <summary>
		/// new hides the base WorkItem, so references through this type get the injected one.
		/// </summary>
		[ServiceDependency]
		new public WorkItem WorkItem { get; set; }

		[EventSubscription("BusinessCore.MatterEditMatterCommit", ThreadOption.UserInterface)]
		public void OnMatterEditMatterCommit(object sender, CommitEventArgs<FormattedMatter> e){
			// A failed validation, or a case still dirty after accept, marks the commit unhandled
			// so the host keeps the edit open. Accept leaves it dirty when the save fails or
			// throws.
			e.Handled = true;
			if(!control.Validate()) {
				e.Handled = false;
				return;
			}
			control.AcceptButtonClicked(sender, EventArgs.Empty);
			if(DataDrivenControl.IsDirty) {
				e.Handled = false;
				return;
			}
			// Uses the matter ID already in the commit state; when that ID is 0, it is looked up
			// from the saved case instead.
			long? evlaLinSystemId = null;
			if(e.State.MatterID != 0) {
				evlaLinSystemId = e.State.MatterID;
			}else {
				evlaLinSystemId = IntegrationService.GetEvlaLinID("Matter", control.Case.ID);
			}
			// No mapped ID after the save is reported as an exception.
			if(evlaLinSystemId == null) {
				throw new ApplicationException("The accounting system failed to create the matter.");
			}
			// Replaces the commit state with the matter reloaded for editing, so the host sees the
			// saved values.
			e.State = BusinessCoreService.GetMatterByIDForEditing(evlaLinSystemId.Value);
		}
	}
}
