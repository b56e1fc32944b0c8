/*
 * Supplies notification UI for invoice notifications and a controller that prepares invoice report
 * data. The factory's Initialise loads the user's accounting config once and looks up all notified
 * invoices in a single search. For each notification whose invoice is found, it sets the title and
 * message and builds an InvoiceNotificationUIController keyed by notification ID. Filter and
 * GetInstance read that config and dictionary, so Initialise must run first. Each invoice
 * controller offers only an open action, which shows an invoice list for the current user. It asks
 * to be dismissed a day after its invoice was superseded or reversed.
 */
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Views;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface;
using IxmeVex.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Interface;
using System.Drawing;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.Security;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using SelbeRa.Accounting.Resources;
using LANBEREX.Infrastructure.Library;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Domain.Constants;
using System.Threading;
using LANBEREX.SmartClient.Accounting.Reports;
using LANBEREX.SmartClient.Accounting.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    /***
	* Properly we should have two different controlers for this because ideally there should be a one to one mapping between a FollowUpTask and a UI element for management.
	* */
    public class InvoiceNotificationUIControllerFactory : INotificationUIControllerFactory, IDisposable
	{
		/// <summary>
		/// Keyed by NotificationID; a repeated ID in a later Initialise call replaces the earlier
		/// controller.
		/// </summary>
		private IDictionary<Guid, NotificationUIController> _invoiceControllers = new Dictionary<Guid, NotificationUIController>();

		private AccountingUserConfig _userConfig;

		#region dependencies

		[ServiceDependency]
		public WorkItem WorkItem { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTxService { get; set; }

		[ServiceDependency]
		public IConfigurationService ConfigurationService { get; set; }

		#endregion

		#region public

		public void Initialise(IList<UINotification> notifications)
		{
			// The config is fetched once per factory. When the setting or its data is missing, a
			// default AccountingUserConfig is used instead.
			if (_userConfig == null)
			{
                var configSetting = this.ConfigurationService.GetConfig(ConfigScopeType.UserScope, "config://SelbeRa/Accounting/UserConfig",
                    "Global", BDIdentity.GetCurrent().UserID);

				if(configSetting != null && configSetting.ConfigData!= null)
				{
					_userConfig = configSetting.ConfigData.Unpack<AccountingUserConfig>();
				}
				else
				{
					_userConfig = new AccountingUserConfig();
				}
			}
			// One request covers every notification, with a page size of Int32.MaxValue so that
			// all matches come back in one page. Each notification must have a SubjectID, because
			// .Value throws on an empty one.
			var resultsPage = this.AccountingService.FindInvoicesByCriteria(new LANBEREX.WebService.ServiceContracts.DataTypes.InvoiceSearchCriteria()
			{
				InvoiceIDs = notifications.Select(n => n.SubjectID.Value).ToArray()
			}, new PageInfo(0, Int32.MaxValue));


			for (var i = 0; i < notifications.Count; i++)
			{
				var notification = notifications[i];

				var invoiceSummary = resultsPage.FirstOrDefault(inv => inv.Invoice.InvoiceID == notification.SubjectID);
				
				// Notifications with no matching invoice keep their title and message and get no
				// controller.
				if (invoiceSummary != null)
				{
                    notification.Title = notification.NotificationName.GetDisplayName();
					// The message is the matter number, or "-" when there is no matter, followed
					// by the total as currency; under en-US a matter 1234 with a total of 250
					// gives "1234; $250.00".
					notification.Message = string.Format("{0}; {1:c2}", invoiceSummary?.Matter?.Matter.MatterNumber.ToString() ?? "-", invoiceSummary.Invoice.TotalAmount);

					var controller = new InvoiceNotificationUIController(invoiceSummary);
					// BuildUp injects the controller's service dependencies before it is stored
					// and used.
					this.WorkItem.BuildUp(controller);
					this._invoiceControllers[notification.NotificationID] = controller;
				}
			}
		}

		public IList<UINotification> Filter(IList<UINotification> notifications)
		{
			// This requires Initialise to have set _userConfig. When all requisition notifications
			// are disabled, the input list is returned as is.
			if (this._userConfig.DisableAllRequisitionNotifications)
				return notifications;

			// Only notifications with a controller offering an "Issue" action are kept.
			// InvoiceNotificationUIController.GetActions returns no items, so with those
			// controllers this yields an empty list.
			if (this._userConfig.DisableRequisitionNotificationsForApproval)
				return notifications.Where(n => this._invoiceControllers.ContainsKey(n.NotificationID) && this._invoiceControllers[n.NotificationID].GetActions(n).Any(a => a.ActionName == "Issue")).ToList();

			// Otherwise only notifications that were not matched to an invoice in Initialise are
			// returned.
			return notifications.Where(n => !this._invoiceControllers.ContainsKey(n.NotificationID)).ToList();
		}

		public void Dispose()
		{
		}

		public NotificationUIController GetInstance(UINotification notification)
		{
			// This throws KeyNotFoundException for a notification that Initialise did not match to
			// an invoice.
			return this._invoiceControllers[notification.NotificationID];
		}

		#endregion
	}

	public class InvoiceNotificationUIController : NotificationUIController
	{
		#region dependencies

		[ServiceDependency]
		public WorkItem WorkItem { get; set; }

		[ServiceDependency]
		public IAccountingService AccountingService { get; set; }

		[ServiceDependency]
		public IReportRegistryService ReportRegistryService { get; set; }

		[ServiceDependency]
		public IActionCatalogService ActionCatalogService { get; set; }

		[ServiceDependency]
		public IPrintingService PrintingService { get; set; }

		[ServiceDependency]
		public IEntityTranslatorService EntityTxService { get; set; }

		[ServiceDependency]
		public IActionCatalogService ActionCatalog { get; set; }

		#endregion

		private InvoiceSummary _invoice;

		private ActionMenuItem approveAction;

		private ActionMenuItem rejectAction;

		private ActionMenuItem issueAction;

		private ActionMenuItem openAction;

		/// <summary>
		/// The open action is built once per controller and returned for every notification.
		/// </summary>
		public InvoiceNotificationUIController(InvoiceSummary invoiceSummary)
		{
			_invoice = invoiceSummary;
			this.openAction = new ActionMenuItem()
			{
				ActionName = "Manage Draft Invoices",
				Action = OnOpen,
				Glyph = Properties.Resources.ChequeRequisition_Edit_16
			};
		}

		public override ActionMenuItem GetOpenAction(UINotification notification)
		{
			return this.openAction;
		}

		public override IList<ActionMenuItem> GetActions(UINotification instance)
		{
			// No extra actions are offered; opening is reached only through GetOpenAction.
			return new ActionMenuItem[] { };
		}

		public override bool CanOpen
		{
			get
			{
				return true;
			}
		}

		public override bool CanDismiss
		{
			get { return true; }
		}

		public override bool ShouldDismiss
		{
			get
			{
				// For superseded or reversed invoices, LastUpdatedOn plus one day is compared with
				// UtcNow. An invoice reversed at 10:00 on one day should therefore be dismissed
				// after 10:00 the next day. Other statuses never ask to be dismissed.
				if (_invoice.Invoice.Status == (short)InvoiceStatusType.Superceded || _invoice.Invoice.Status == (short)InvoiceStatusType.Reversed)
				{
					return (_invoice.Invoice.LastUpdatedOn.AddDays(1) < DateTime.UtcNow);
				}
				return false;
			}
		}

		private void OnOpen(UINotification notification)
		{
			var permission = new InvoicingPermission() { CanView = true };
			// Demand runs before any UI is created, so a user without view permission gets no
			// child work item or view.
			permission.Demand();


			var scheduleID = notification.Inner.AutoBillingScheduleID;

			// A child work item owns the list view, and the Disposed handler below disposes it
			// when the view closes.
			var wi = this.WorkItem.WorkItems.AddNew<WorkItem>();
			var view = wi.SmartParts.AddNew<InvoiceListView>();

			var searchRequirement = new LANBEREX.SmartClient.Accounting.Views.InvoiceSearchCriteria()
			{
				ActingPersonID = BDIdentity.GetCurrent().UserID
			};

			// The schedule filter is applied only when the notification carries an auto-billing
			// schedule ID.
			if (scheduleID != null)
				searchRequirement.AutoBillingScheduleIds = new long[] { scheduleID.Value };

			view.Disposed += (s, e) =>
			{
				wi.Dispose();
			};

			var smartPartData = new RibbonWindowSmartPartInfo
			{
				Title = "Manage Invoices",
				Icon = System.Drawing.Icon.FromHandle(IconResources.Invoice_16.GetHicon())
			};

			(view.SearchBar as InvoiceSearchBarView).SetInvoiceSearchCriteria(searchRequirement);
			(view.SearchBar as InvoiceSearchBarView).ActingPersonCheckEdit.Checked = true;
			if (scheduleID != null)
			{
				(view.SearchBar as InvoiceSearchBarView).AutoBillingPlanCheckEdit.Checked = true;
				(view.SearchBar as InvoiceSearchBarView).SetSchedule(new[] { scheduleID.ToString() });
			};

			// The search runs with the same criteria shown in the search bar, using a default
			// PageInfo.
			view.Presenter.FindBySearchCriteria(searchRequirement, new PageInfo());

			wi.Workspaces["MainWorkspace"].Show(view, smartPartData);


			// The child work item is run after the view has been shown in its MainWorkspace.
			wi.Run();
		}
	}

    public class InvoiceReportController : XtraReportController
    {
        #region dependencies

        [ServiceDependency]
        public IEntityTranslatorService EntityTranslatorService { get; set; }

        [ServiceDependency]
        public IAccountingClientService AccountingClientService { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        #endregion

        private IInvoiceReport _invoiceReport;

        public override void ConstructReport(ReportContext context)
        {
            // The report is resolved from a fixed report URI rather than from ReportInfo.
            _invoiceReport = this.ConstructReport<IInvoiceReport>("report://LANBEREX.SmartClient.Accounting/InvoiceReport", context);
        }

        public override object Report
        {
            get
            {
                return _invoiceReport;
            }
        }

        public override bool PrepareCriteria(ReportContext context)
        {
            // There are no user criteria to gather, so execution always proceeds.
            return true;
        }

        public override void Execute(ReportContext context, CancellationToken cancellationToken)
        {
            // Get report header, footer
            var accountingConfig = AccountingService.GetAccountingConfig();

            // The state value must be a boxed long, because the cast throws for other types. If
            // the ID matches no division, the first division is used; with no divisions, null is
            // passed to SetData.
            if (context.State.ContainsKey("DivisionID"))
            {
                long divisionId = (long) context.State["DivisionID"];

                var clientAccountingConfig = this.AccountingClientService.GetAccountingConfig();
                var divisionConfig =
                    clientAccountingConfig.Divisions.FirstOrDefault(dv => dv.DivisionID == divisionId);
                if (divisionConfig == null) divisionConfig = clientAccountingConfig.Divisions.FirstOrDefault();
                
                _invoiceReport.SetData(divisionConfig);
            }

			// The summary is loaded only when an invoice is in the state and the accounting config
			// enables it. It is attached to that same FormattedInvoice object, so later report
			// code reading the state sees it.
			if (context.State.ContainsKey("Invoice") && accountingConfig.IncludeMatterSummaryOnInvoice)
			{
				var invoice = (FormattedInvoice)context.State["Invoice"];
				var matterID = invoice.MatterID;
				var matterAccountSummary = this.AccountingService.GetMatterAccountSummary(matterID, true);
				invoice.MatterAccountSummary = new UIMatterAccountSummary(matterAccountSummary);
			}
        }

        public override void DisplayReport(ReportContext context)
        {
            // nothing
        }
        public void Dispose()
        {
            // The controller removes itself from its work item's items when a work item is set.
            if (WorkItem != null)
                WorkItem.Items.Remove(this);
        }
    }
}
