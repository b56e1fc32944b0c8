/*
 * Shows a server-paged list of purchases (disbursement sets) and routes the user's actions on them
 * to catalog actions or child views. When the view is ready it loads office journals for the
 * lookups. It then sets default criteria of unpaid purchases and builds an async list source. That
 * source's nested list server fetches pages from the accounting service whenever the grid asks.
 * Searches replace the shared criteria object, and a supplier context, when set, forces its
 * supplier ID into that object on every reload. Change events either update a matching tracked
 * item or reload the whole list, and attachments are downloaded to a fresh temp folder and opened
 * with the shell.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Diagnostics;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Accounting.Controllers;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Infrastructure.Library;
using LANBEREX.SmartClient.Infrastructure.Library.UI;
using DevExpress.Data;
using DevExpress.Data.Filtering;
using LANBEREX.SmartClient.Infrastructure.Interface;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Accounting;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.Infrastructure.Interface.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Accounting.Views
{
	public class PurchaseListViewPresenter : BaseAccountingPresenter<IPurchaseListView>
	{
		[ServiceDependency]
		public IStorageService StorageService { get; set; }

		/// <summary>
		/// When set, this ID overwrites the criteria's SupplierID on every reload, keeping the list
		/// limited to that supplier; null means the context adds no supplier filter.
		/// </summary>
		private long? contextSupplierId = null;
		private ItemTrackingList<FormattedDisbursementSet> disbursements;
		/// <summary>
		/// Current search criteria, shared by reference with each list server that ReloadData
		/// creates; it stays null until LoadDefaultData or FindByCriteria runs, and ReloadData does
		/// nothing while it is null.
		/// </summary>
		private DisbursementSearchCriteria criteria;
		/// <summary>
		/// Replaced on every reload, so only the latest server is bound to the view.
		/// </summary>
		private DisbursementSetAsyncListServer _transactionQuery;
		private LANBEREX.Infrastructure.Interface.PageInfo currentPage;

		public override void OnViewReady()
		{
			// Lookups are loaded before the data, so the journal list is available when rows first
			// arrive.
			base.OnViewReady();

			LoadLookUpData();
			LoadDefaultData();
		}

		public void OnViewClose()
		{
			CloseView();
		}

		private void LoadLookUpData()
		{
			// load the journals which can receive payment transactions
			var journals = AccountingService.FindJournals(JournalType.Office)
							.Select(ja => EntityTranslatorService.Translate<Journal>(ja))
							.ToArray();

			// convert the domain list to UI list
			var formattedJournals = journals
				.Select(jn => new FormattedJournal(jn))
				.ToList();

			View.OnUpdateLookUp(formattedJournals);
		}

		public void LoadDefaultData()
		{
			// Replaces any earlier criteria, so a previous search and its sort specs are dropped.
			this.criteria = new DisbursementSearchCriteria()
			{
				PaymentStatusType = new PaymentStatusType[] { PaymentStatusType.Unpaid }
			};

			// Starts at page 0 with 200 rows per page.
			this.currentPage = new LANBEREX.Infrastructure.Interface.PageInfo(0, 200);
			ReloadData();
		}

		/// <summary>
		/// Populates the folders with the purchases associated with a supplier
		/// </summary>
		public void SetContextSupplier(long supplierId)
		{
			// If this runs before any criteria exist, the reload below is a no-op, but the ID is
			// kept and applied on the first reload that has criteria.
			contextSupplierId = supplierId;
			ReloadData();
		}

		/// <summary>
		/// Searches the purchases by the given criteria
		/// </summary>
		public void FindByCriteria(DisbursementSearchCriteria criteria, LANBEREX.Infrastructure.Interface.PageInfo pageInfo)
		{
			// The caller's object is stored as is, so the supplier override and later grid sort
			// changes are written into that same object.
			this.criteria = criteria;
			this.currentPage = pageInfo;

			ReloadData();
		}

		public void ReloadData()
		{
			if (criteria == null) return;

			// we are overriding the supplier criteria here and it is what we should do as this view is data filtered
			// to just the given supplier if it is passed in as a context 
			if (contextSupplierId != null) criteria.SupplierID = contextSupplierId.Value;

			// Each reload builds a new server over the current criteria; the grid's sort choices
			// reach the service through that server's Apply.
			_transactionQuery = new DisbursementSetAsyncListServer(this, criteria);
			var source = new AsyncListSource<FormattedDisbursementSet>(_transactionQuery);

			View.UpdateData(source);
		}

		[EventSubscription("event://LANBEREX.Accounting/DisbursementSetChanged", ThreadOption.UserInterface)]
		public void OnDisbursementSetCommitted(object sender, LANBEREX.Infrastructure.Interface.EventArgs.ChangedEventArgs<DisbursementSet> e)
		{
			// A change event with no entity gives nothing to match, so the whole list is
			// refetched.
			if (e.Entity == null)
			{
				ReloadData();
			}
			else
			{
				// The null-conditional lookup means a missing tracked list leads to the reload
				// branch, just like an ID that is not in the list.
				var disbursementSet = disbursements?.FirstOrDefault(ds => ds.DisbursementSetID == e.Entity.DisbursementSetID);

				if (disbursementSet != null)
				{
					disbursementSet.Decorate(e.Entity);
				}
				else
				{
					ReloadData();
				}
			}
		}

		/// <summary>
		/// Opens a previously entered purchase
		/// </summary>
		public void OpenDisbursementSet(FormattedDisbursementSet selected)
		{
			var controlledWorkItem = WorkItem.RootWorkItem.WorkItems.AddNew<ControlledWorkItem<OfficeWorkItemController>>();

			// A purchase with a payment status of anticipated can be edited regardless
			// of its items' billing status; otherwise all items must be unbilled
			bool isPaymentAnticipated = (selected.PaymentStatus == (short)PaymentStatusType.Anticipated);
			// Billable counts as unbilled here; All returns true for a purchase with no items, so
			// such a purchase is editable.
			bool isExpenseBillingStatusUnbilled = selected.Disbursements.All(d => d.BillingStatus == (short)BillingStatusType.Billable);

			// The editable flag is anticipated OR all items billable; for example, an anticipated
			// purchase with one Billed item is still opened as editable.
			controlledWorkItem.Controller.EditPurchase(selected.DisbursementSetID, isPaymentAnticipated || isExpenseBillingStatusUnbilled, View);
		}

		/// <summary>
		/// Cancels an anticipated disbursement
		/// </summary>
		public void CancelAnticipatedDisubrsement(FormattedDisbursementSet selected)
		{
			// A single drafted or billed item blocks cancellation of the whole purchase.
			if (selected.Disbursements.Any(d => d.BillingStatus == (short)BillingStatusType.Drafted
				|| d.BillingStatus == (short)BillingStatusType.Billed))
			{
				ShowMessageDialog("This purchase cannot be cancelled because some items are disbursements that has been billed or are in a draft bill.", "Cancel Purchase",
					  System.Windows.Forms.MessageBoxIcon.Warning,
					  System.Windows.Forms.MessageBoxButtons.OK);
			}
			else
			{
				if (selected.TransactionID != null)
				{
					// Cancelling reverses the purchase's transaction through the action catalog;
					// the list reloads only when the reversal reports success.
					ActionCatalog.Execute("O:Accounting.ReverseTransaction", WorkItem,
						this, new ReverseTransactionActionTarget
						{
							TransactionID = selected.TransactionID.Value,
							OnSucceeded = (transactionID) =>
							{
								ReloadData();
							}
						});
				}
				else
				{
					ShowMessageDialog("Cannot find the original transaction associated with this purchase.", "Cancel Purchase",
					  System.Windows.Forms.MessageBoxIcon.Error,
					  System.Windows.Forms.MessageBoxButtons.OK);
				}
			}
		}

		/// <summary>
		/// Opens a blank purchase for user to key a new purchase
		/// </summary>
		public void RecordDisbursement()
		{
			ActionCatalog.Execute("O:Accounting.RecordPurchase", WorkItem, this, null);
		}

        /// <summary>
        /// Opens the Record Bulk Payment smart part
        /// </summary>
        public void BulkPayment()
        {
            ActionCatalog.Execute("O:Accounting.BulkPayment", WorkItem, this, new RecordPaymentActionTarget());
        }

		/// <summary>
		/// Opens a window to apply a single payment to multiple purchases
		/// </summary>
		public void PayDisbursement(FormattedDisbursementSet[] selected)
		{
			// Only the selected IDs are passed; the payment window works from those IDs.
			ActionCatalog.Execute("O:Accounting.PayPurchases", WorkItem, this, new RecordPaymentActionTarget
			{
				DisbursementSetIDs = selected.Select(fds => fds.DisbursementSetID).ToArray()
			});
		}

		/// <summary>
		/// Applies credit note(s) to purchase(s)
		/// </summary>
		public void ApplyCredits(IList<FormattedDisbursementSet> dss, bool selectAll = false)
		{
			// The service criteria are rebuilt from the current criteria with the grid's current
			// sort, so "select all" follows the grid's filter and order.
			var criteria = this.criteria.GetServiceCriteria();
			criteria.SortSpecs = this.criteria.SortSpecs;

			// ToArray binds only to the dss branch, so in the selectAll case the paged sequence
			// stays lazy and each check below enumerates it again.
			var selectedDisbursementSets = selectAll
				? new PagedEnumerable<DisbursementSetSummary>(page => AccountingService.FindPurchasesByCriteria(criteria, page))
					.Select(i => new { i.DisbursementSet.DisbursementSetID, i.DisbursementSet.SupplierID })
				: dss.Select(i => new { i.DisbursementSetID, i.SupplierID })
					 .ToArray();

			// disable operation for purchase that is not associated with a supplier
			if (selectedDisbursementSets.Any(ds => !ds.SupplierID.HasValue))
			{
				ShowMessageDialog("Credits cannot be applied to a purchase that is not associated with a supplier.",
					"Apply Credits", System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}
			// disable operation unless the purchases belong to exactly one supplier
			if (selectedDisbursementSets.Select(ds => ds.SupplierID).Distinct().Count() != 1)
			{
				ShowMessageDialog("You can only apply credits to purchases belonging to the same supplier in the one transaction.",
					"Apply Credits", System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}
			// disable operation for purchase that has no credit
            var supplier = AccountingService.GetSupplier(selectedDisbursementSets.First().SupplierID.Value);
			var summary = AccountingService.GetLedgerSummary(supplier.Supplier.SupplierLedgerID);
			// Available credit is held as a negative balance, so it is negated before the test:
			// -150 becomes 150 and passes, while 0 or any positive balance stops here. The raw
			// value is later passed to the view.
			if (-summary.CreditNoteBalance <= 0)
			{
				ShowMessageDialog("There are no supplier credits available to apply.",
					"Apply Credits", System.Windows.Forms.MessageBoxButtons.OK);
				return;
			}
			// show Apply Credit Note view
			var workItem = WorkItem.RootWorkItem.SmartParts.AddNew<WorkItem>();
			var view = workItem.SmartParts.AddNew<ApplyCreditNoteView>();
			view.ApplyToPurchase(selectedDisbursementSets.Select(ds => ds.DisbursementSetID).ToArray(), summary.CreditNoteBalance);
			workItem.Workspaces["MainWorkspace"].Show(view,
				new SmartPartInfo("Apply Credit Note", null));
			// The reload runs right after the view is shown, not after the credits are applied.
			ReloadData();
		}

		/// <summary>
		/// Opens a window to record an office payment
		/// </summary>
		public void RecordPayment()
		{
			ActionCatalog.Execute("O:Accounting.RecordOfficePayment", WorkItem, this, null);
		}

		/// <summary>
		/// Opens a window to record a credit note from a supplier
		/// </summary>
		public void RecordCreditNote(FormattedDisbursementSet selected)
		{
			ActionCatalog.Execute("O:Accounting.RecordSupplierCredit", WorkItem, this,
				new RecordSupplierCreditActionTarget { Supplier = selected.Supplier });
		}

		/// <summary>
		/// Open attachment from storage service
		/// </summary>
		public void OpenAttachment(Uri remoteFilePath)
		{
			// A missing remote file makes the method return silently, with no message.
			if (!StorageService.Exists(remoteFilePath))
			{
				return;
			}

			var fileInfo = StorageService.Download(new TransferRequest
			{
				Location = remoteFilePath
			});

			// A GUID-named folder keeps attachments that share a file name from overwriting each
			// other.
			var tempDirectory = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(tempDirectory);

			// GetFileName drops any directory part of the stored name before it is joined to the
			// temp folder.
			var fileName = Path.GetFileName(fileInfo.FileName);
			var localFileName = Path.Combine(tempDirectory, fileName);

			try
			{
				File.WriteAllBytes(localFileName, fileInfo.Data);
			}
			catch (PathTooLongException)
			{
				// The fallback name keeps only the extension, so the path gets shorter and the
				// shell can still choose an application for it.
				localFileName = Path.Combine(tempDirectory, "attatchment" + Path.GetExtension(fileName));
				File.WriteAllBytes(localFileName, fileInfo.Data);
			}

			if (File.Exists(localFileName))
			{
				// Starting a file path opens it with the application associated with its type.
				Process.Start(localFileName);
			}
		}

		#region Custom private classes

		/// <summary>
		/// The grid calls this server for keys, counts, pages and sort changes; it answers through
		/// the presenter's services and the shared criteria object.
		/// </summary>
		private class DisbursementSetAsyncListServer : AsyncListServer<FormattedDisbursementSet>
		{
			PurchaseListViewPresenter _presenter;
			DisbursementSearchCriteria _criteria;

			public DisbursementSetAsyncListServer(PurchaseListViewPresenter presenter, DisbursementSearchCriteria criteria)
			{
				_presenter = presenter;
				_criteria = criteria;
			}

			public DisbursementSearchCriteria Criteria
			{
				get { return _criteria; }
				set { _criteria = value; }
			}

			protected override object GetKey(FormattedDisbursementSet disbursementSet)
			{
				return disbursementSet.DisbursementSetID;
			}

			protected override FormattedDisbursementSet[] GetValues(int pageIndex, int pageSize)
			{
				var page = FindTransactions(pageIndex, pageSize);
				// A blank or whitespace StorageID is set to null, so these rows carry no storage
				// ID.
				page.Where(t => string.IsNullOrWhiteSpace(t.StorageID))
					.ForEach(t => t.StorageID = null);

				return page.ToArray();
			}

			private PagedList<FormattedDisbursementSet> FindTransactions(int pageIndex, int pageSize)
			{
				// The criteria are converted on every call, so sort specs set by Apply are picked
				// up by the next page request.
				var criteria = _criteria.GetServiceCriteria();
				criteria.SortSpecs = _criteria.SortSpecs;

				return _presenter.AccountingService.FindPurchasesByCriteria(criteria,
					new LANBEREX.Infrastructure.Interface.PageInfo(pageIndex, pageSize))
					.Build(da => _presenter.EntityTranslatorService.Translate<FormattedDisbursementSet>(da));
			}

			protected override void Apply(CriteriaOperator filterCriteria, ICollection<ServerModeOrderDescriptor> sortInfo)
			{
				// Sort specs are replaced rather than merged, and a null sortInfo leaves them
				// empty; the filterCriteria argument is not used, so filtering comes only from the
				// search criteria.
				_criteria.SortSpecs = new List<LANBEREX.Infrastructure.Interface.DataTypes.SortSpec>();
                if (sortInfo == null) return;
				foreach (var sort in sortInfo)
				{
					// A sort expression such as "[Amount]" becomes "Amount" once the brackets are
					// trimmed.
					_criteria.SortSpecs.Add(new LANBEREX.Infrastructure.Interface.DataTypes.SortSpec(
						sort.SortExpression.LegacyToString().Trim('[', ']'),
						sort.IsDesc ?
						LANBEREX.Infrastructure.Interface.DataTypes.SortOrder.Descending
						: LANBEREX.Infrastructure.Interface.DataTypes.SortOrder.Ascending));
				}
			}

			protected override int GetCount()
			{
				// The total comes from the TotalCount of a one-row page, which keeps the count
				// request small.
				return FindTransactions(0, 1).TotalCount;
			}
		}

		#endregion
	}
}
