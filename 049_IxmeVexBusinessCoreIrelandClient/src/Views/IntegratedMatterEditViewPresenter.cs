using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.EventArgs;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.BusinessCore;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using LANBEREX.Infrastructure.Interface;
using IxmeVex.BusinessCore.Client.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.Interface.BusinessEntities;
using IxmeVex.Jalravel.Interface.Services;
using CMS.EvlaLin.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.BusinessCore.Events;
using IxmeVex.BusinessCore.Client;
using MatterCommittingEventArgs = LANBEREX.SmartClient.BusinessCore.BusinessEntities.MatterCommittingEventArgs;

namespace IxmeVex.BusinessCore.Ireland.Client.Views
{
	public class IntegratedMatterEditViewPresenter : BaseBusinessCorePresenter<IIntegratedMatterEditView>
	{
		#region ServiceInjections
		[ServiceDependency]
		public LANBEREX.WebService.ServiceContracts.IBusinessCoreService BusinessCoreService { protected get; set; }

		[ServiceDependency]
		public IBusinessCoreClientService BusinessCoreClientService { get; set; }

		[ServiceDependency]
		public IIntegrationService IntegrationService { get; set; }

		[ServiceDependency]
		public IActionCatalogService ActionCatalog { get; set; }

		/// <summary>
		/// Service used to create and distribute printed items
		/// </summary>
		[ServiceDependency]
		public IPrintingService PrintingService { get; set; }

		/// <summary>
		/// Service used to create reports for display
		/// </summary>
		[ServiceDependency]
		public IReportRegistryService ReportRegistryService { get; set; }

		/// <summary>
		/// The service used to find the Alert rules
		/// </summary>
		[ServiceDependency]
		public IRulesEngine RulesService { get; set; }

		#endregion ServiceInjections

		#region Fields
		private readonly System.Threading.ManualResetEvent lookupsReady = new System.Threading.ManualResetEvent(false);

		private FormattedMatter matter;
		private IList<UIDivision> divisions;
		private IList<DirectedAssociationType> matterEmployeeAssociationTypes;
		private UIProperty categoryProperty;
		#endregion Fields

        #region Overrides

        protected override void OnViewSet()
		{
			base.OnViewSet();
			
			//Retrieve any needed lookups.
			ExecuteAsync(args =>
				{
					// Lookups load on a background call; the view only receives them in the
					// completion callback, after which lookupsReady is set so waiting code can
					// proceed.
					divisions = BusinessCoreService.FindDivisions(null)
						.Select(dv => new UIDivision(dv))
						.ToList();

					categoryProperty = new UIProperty(
						EntityTranslatorService.Translate<Property>(
					BusinessCoreService.GetProperty(9L)));

					// Only association types in category "ME" are offered as matter-employee
					// links; each is wrapped as not reversed.
					matterEmployeeAssociationTypes = new List<DirectedAssociationType>(
					from at in BusinessCoreService.FindAssociationTypes()
					where at.Category == "ME"
					select new DirectedAssociationType(at, false));
				},
				args => { View.UpdateLookUps(EnumUtils.ToBindingList<MatterStatusType, MatterStatusTypeInfo>(), divisions, matterEmployeeAssociationTypes, categoryProperty); lookupsReady.Set(); });
		}

		public override void OnViewReady()
		{
			base.OnViewReady();

		}
		#endregion Overrides

		#region Methods
		/// <summary>
		/// Creates a matter from the client passed in with the optional client id.
		/// </summary>
		/// <param name="c1ClientId">Optional, non-system, Client ID for the client the matter is for.</param>
		public void CreateMatter(long? c1ClientId)
		{
			matter = new FormattedMatter(new Matter());

			if (c1ClientId.HasValue)
			{
				matter.Client = BusinessCoreClientService.GetClientByID(c1ClientId.Value);
			}

			NotifyMatterChanged();

			View.OnUpdateData(matter);
		}

		/// <summary>
		/// Preloads the Matter from the datasource into the view
		/// </summary>
		/// <param name="args"></param>
		public void EditMatter(MatterEditWorkItemArgs args)
		{
			// Requires args.C1MatterID to have a value; a null ID throws here before the view is
			// touched.
			matter = BusinessCoreClientService.GetMatterByIDForEditing(args.C1MatterID.Value);
			// Record the matter in usage
			SmartClientService.RecordRecentlyUsed(this.EntityTranslatorService.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.MatterSimpleAggregate>(matter.Inner), fc => fc.Matter.MatterID);
			// The view is filled before the alert dialog shows, so the user sees the matter behind
			// the modal warning.
			View.OnUpdateData(matter);

			//check matter alerts in order to show warning
			if (args.OEMatterInfoDesc != null)
			{
				string alert = CMS.Business.DataDriven.EntityUtil.Instance.Alert(args.OEMatterInfoDesc);
				if (!string.IsNullOrWhiteSpace(alert))
				{
					ShowMessageDialog(alert, string.Format("{0}: Alert", CMS.Business.Domain.DomainManager.Instance.Domain), System.Windows.Forms.MessageBoxIcon.Exclamation, System.Windows.Forms.MessageBoxButtons.OK);
				}
			}

			//Asynchronously retrieve the clients Entity info and update with the summary when the information is retrieved.
			if (args.OEClientInfoDesc != null)
			{
				CMS.Business.DataDriven.IDataDrivenEntityInfoDescriptor entityInfoDesc;
				entityInfoDesc = null;
				// The client's descriptor is read on a thread-pool thread; the continuation is
				// marshalled back to the calling (UI) context and reads its SummaryAttributes.
				var task = System.Threading.Tasks.Task.Factory.StartNew(() => { entityInfoDesc = BusinessCoreClientService.GetClientSummary(args.OEClientInfoDesc); });
				task.ContinueWith(t =>
				{

					// A faulted antecedent ends the continuation without updating the client
					// summary.
					if (t.Exception != null)
					{
						return;
					}

                    object summary = null;
                    var found = entityInfoDesc.SummaryAttributes.TryGetValue(DocEntityConstants.Summary, out summary);
                    if (found)
                    {
                        View.OnUpdateData(summary as string);
                    }
                }, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
			}
			
			// Alerts load after the view is filled; LoadMatterAlerts returns at once and the view
			// gets the result later.
			LoadMatterAlerts(args.C1MatterID.Value);
			NotifyMatterChanged();
		}

		public void SetViewReadOnly(bool readOnly)
		{
			IsViewReadOnly = readOnly;
		}

		public bool IsViewReadOnly { get; private set; }

		/// <summary>
		/// Opens the current Matters Client in edit mode.
		/// </summary>
		public void OpenClient()
		{
			if (matter == null || matter.ClientID == 0)
			{
				return;
			}

			ActionCatalog.Execute(
				"O:BusinessCore.EditClient",
				WorkItem,
				this,
				new ClientEditWorkItemArgs { C1ClientID = matter.ClientID });
		}

		/// <summary>
		/// Commits the matter to the datasource return false if it fails.
		/// </summary>
		public bool SaveMatter()
		{
			// A MatterID of 0 marks an unsaved matter; this is captured before the commit, which
			// may assign a real ID.
			bool creatingNew = (matter.MatterID == 0);

			MatterCommittingEventArgs eventArgs = new MatterCommittingEventArgs(matter);
			// Subscribers in descendant work items may set Cancel and add ErrorMessages; any
			// cancel stops the save before a commit is attempted.
			this.NotifyMatterCommitting(eventArgs);

			if (eventArgs.Cancel)
			{
				this.ShowMessageDialog(
					"Cannot save matter. Please correct the following before saving." + "\n\t" + string.Join("\n\t", eventArgs.ErrorMessages),
					"Matter Editor",
					System.Windows.Forms.MessageBoxButtons.OK);

				return false;
			}

			// The commit handler may replace the matter instance, so everything below reads the
			// matter returned through the commit args.
			if (!this.NotifyMatterCommit())
			{
				System.Windows.Forms.MessageBox.Show(
					"The matter was not saved. Please correct the validation errors and try again.",
					System.Windows.Forms.Application.ProductName,
					System.Windows.Forms.MessageBoxButtons.OK,
					System.Windows.Forms.MessageBoxIcon.Exclamation);

				return false;
			}

			// Little bit of a hack to ensure that the workitem knows it is associated with this matter
			// after the save.
			this.NotifyMatterCommitted(creatingNew);

			// A failure to record usage is swallowed so it never turns a completed save into a
			// reported failure.
			try
			{
				// Record the matter in usage
				SmartClientService.RecordRecentlyUsed(this.EntityTranslatorService.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.MatterSimpleAggregate>(matter.Inner), mt => mt.Matter.MatterID);
			}
			catch (Exception)
			{
				// Error recording recently used matter 
			}

			View.OnUpdateData(matter);

			// Alerts are loaded only once the matter has a non-zero ID.
			if (matter != null && matter.MatterID != 0)
			{
				LoadMatterAlerts(matter.MatterID);
			}
			
			NotifyMatterChanged();
			
			return true;
		}

		public void ManagePermission()
		{
			// Reloads the matter from the store, discarding unsaved edits held in the presenter,
			// so the ACL dialog works on the stored copy.
			matter = BusinessCoreClientService.GetMatterByIDForEditing(this.matter.MatterID);
			Guid? guidBefore = matter.Inner.ACLGuid;

			ActionCatalog.Execute(
				"O:Infrastructure.ManageACL",
				this.WorkItem,
				this,
				new LANBEREX.SmartClient.Infrastructure.Interface.Views.ACLConfigTarget { Resource = matter.Inner, Operations = typeof(LANBEREX.BusinessCore.Interface.Security.MatterOperations) });

			// The ACL dialog is expected to write any new ACLGuid onto matter.Inner; comparing
			// before and after detects a change.
			Guid? guidNow = matter.Inner.ACLGuid;

			// The change is saved immediately, apart from the normal save, but only when the new
			// GUID is non-null and not empty.
			if (guidNow != guidBefore && guidNow.HasValue && guidNow.Value != Guid.Empty)
			{
				// The permission have changed, we should promptly save these changes, otherwise the reports will not read
				// the right permission. Another appraoch is to tell the UI that ACL has changed, and to commit later, but this
				// is a cleaner way at this moment

				BusinessCoreService.SaveMatterUpdate(
					new LANBEREX.BusinessCore.Interface.DataTypes.MatterUpdateSimpleAggregate
					{ MatterID = matter.MatterID, ACLGuid = guidNow });
			}
		}

		public void PrintFileCoverSheet()
		{
			// build report context 
			ReportContext context = new ReportContext();
			// DivisionID is read before the null check below, so a null matter throws here.
			context.State["DivisionID"] = matter.DivisionID;

			// build report instance
			FileCoverSheetReport report = ReportRegistryService.CreateReport<FileCoverSheetReport>(
				"report://LANBEREX.SmartClient.BusinessCore/FileCoverSheet",
				context);

			// prepare report instance
			report.SetData(matter);

			// send it for preview-printing
			if (matter != null)
			{
				// Wrapping the report in a distributable item lets the printing service store it
				// against the matter and client IDs set below.
				GenericDistributableItem distributionItem = new GenericDistributableItem
				{
					Distributable = report
				};

				//ensure all of these details are filled out
				distributionItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableTitle"] = matter.DisplayName + "-File Cover Sheet (" + matter.MatterNumber + ")";
				distributionItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.MatterID"] = matter.MatterID;
				distributionItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.ClientID"] = matter.ClientID;
				distributionItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemType"] = "LANBEREX.Accounting.Interface.Constants.DistributionItemTypes.FileCoverSheet";
				distributionItem.DistributionArgs["LANBEREX.SmartClient.Infrastructure.Module.Constants.DistributionItemArgKey.DistributableItemTypeName"] = "File Cover Sheet";

				PrintingService.ShowPrintPreview("File Cover Sheet (" + matter.MatterNumber + ")", distributionItem);
			}
			else
			{
				PrintingService.ShowPrintPreview("File Cover Sheet (" + matter.MatterNumber + ")", report);
			}
		}
		#endregion Methods

		#region Events

		/// <summary>
		/// Notify subscribers that Matter Committing.
		/// </summary>
		/// <param name="args"></param>
		private void NotifyMatterCommitting(MatterCommittingEventArgs args)
		{
			WorkItem.EventTopics["BusinessCore.MatterEditMatterCommitting"].Fire(
				this,
				args,
				WorkItem,
				PublicationScope.Descendants);
		}

		/// <summary>
		/// Commits the changes in the matter.
		/// </summary>
		private bool NotifyMatterCommit()
		{
			CommitEventArgs<FormattedMatter> args = new CommitEventArgs<FormattedMatter>(matter);
			// Handled starts true so that a topic with no subscribers still counts as a successful
			// commit; a subscriber must clear it to block the save.
			args.Handled = true; // set to true as default so that it doesn't have to be listened for otherwise no commit wont be marked handled and matter will not save.

			WorkItem.EventTopics["BusinessCore.MatterEditMatterCommit"].Fire(
				this,
				args,
				WorkItem,
				PublicationScope.WorkItem);

			if (!args.Handled)
			{
				return false;
			}

			// Adopts the state from the commit handlers, which may be a different instance than
			// the one sent.
			matter = args.State;

			return true;
		}

		/// <summary>
		/// Notify subscribers that Matter Changed.
		/// </summary>
		private void NotifyMatterChanged()
		{
			WorkItem.EventTopics["BusinessCore.MatterEditMatterChanged"].Fire(
				this,
				new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(matter),
				WorkItem,
				PublicationScope.Descendants);
		}

		/// <summary>
		/// Notifies subscribers that the matter has been committed.  The workitem ID will be updated and some state
		/// information will be fired on events.
		/// </summary>
		/// <param name="creatingNew"></param>
		void NotifyMatterCommitted(bool creatingNew)
		{
			// Update ID
			string idNew = string.Format("workitem://BusinessCore/EditMatter/{0}", matter.MatterID);
			if (WorkItem.ID != idNew)
			{
				WorkItem.ID = idNew;
			}

			// Fire Event
			WorkItem.EventTopics["BusinessCore.MatterEditMatterCommitted"].Fire(
				this,
				new LANBEREX.Infrastructure.Interface.EventArgs.EventArgs<FormattedMatter>(matter),
				WorkItem,
				PublicationScope.Descendants);

			// Published globally with no work item so screens outside this one can refresh; Insert
			// versus Update comes from whether the ID was 0 before saving.
			WorkItem.EventTopics["event://LANBEREX.BusinessCore/MatterCommitted"].Fire(
				this,
				new MatterCommittedEventArgs(
					creatingNew ? ChangedEventType.Insert : ChangedEventType.Update,
					EntityTranslatorService.Translate<LANBEREX.WebService.ServiceContracts.DataTypes.MatterSimpleAggregate>(matter.Inner)),
				null,
				PublicationScope.Global);
		}

		/// <summary>
		/// Load Matter Alert Rule for output
		/// </summary>
		/// <param name="matterID"></param>
		public void LoadMatterAlerts(long matterID)
		{
			// The rules lookup runs off the UI thread; the continuation is marshalled back to the
			// calling context, so this must be called from the UI thread.
			System.Threading.Tasks.Task
				.Run(() => this.RulesService.FindAlerts(new ConditionArgs
				{
					TargetType = "Matter",
					TargetID = matterID
				}))
				.ContinueWith(t => this.View.OnUpdateData(t.Result, string.Empty), System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
		}

		#endregion Events
	}
}
