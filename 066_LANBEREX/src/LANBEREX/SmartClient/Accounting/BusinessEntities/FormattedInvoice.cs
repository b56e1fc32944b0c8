using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
	[DataContract]
	public class FormattedInvoice : InvoiceDecorator
	{
		[DataMember]
		private InvoiceItemBindingList rootInvoiceItems;
		[DataMember]
		private decimal? amountToPay;
		[DataMember]
		private string canApprove;
		[DataMember]
		private UIMatterAccountSummary accountSummary;

		private FormattedClient formattedClient;
		private FormattedEntity _billingEntity;
		private FormattedEmployee _draftApprover; //Prepared by
		private FormattedEmployee _finalApprover;	//Approved by

		private FormattedMatter formattedMatter;
		private DecoratedItemTrackingList<Invoice, FormattedInvoice> _childInvoices;
		private bool _inGroupingMode;

		public FormattedInvoice()
			: base(new Invoice())
		{
		}

		public FormattedInvoice(Invoice inner)
			: base(inner)
		{
		}

		/// <summary>
		/// Since this class will be marshalled across the wire, these members will be recreated on the server side
		/// However the FormattedInvoiceItems need to be recreated from the server list as they are not part of the wire state
		/// </summary>
		protected override void OnDecorate(Invoice inner)
		{
			base.OnDecorate(inner);

			// Only top-level items become root rows; children stay reachable through their
			// parent's InvoiceItems, so the root list and the inner flat list differ in length
			// once any group exists.
			rootInvoiceItems = new InvoiceItemBindingList(this, inner.InvoiceItems.Where(ii => ii.ParentInvoiceItem == null).ToList());
			rootInvoiceItems.AddingNew += OnRootInvoiceItemAddingNew;
			rootInvoiceItems.EntityAdded += OnRootInvoiceItemAdded;
			rootInvoiceItems.EntityRemoved += OnRootInvoiceItemRemoved;
			rootInvoiceItems.ListChanged += OnRootInvoiceItemsChanged;

			_childInvoices = new DecoratedItemTrackingList<Invoice, FormattedInvoice>(
									inner.ChildInvoices,
									pv => new FormattedInvoice(pv));

			if (inner.Matter != null)
			{
				formattedMatter = new FormattedMatter(inner.Matter);
				formattedClient = formattedMatter.Client;
			}
			if (inner.BillingEntity != null)
			{
				_billingEntity = new FormattedEntity(inner.BillingEntity);
			}
			// If no billing entity yet, default to the client entity
			else if(formattedClient != null)
			{
				_billingEntity = formattedClient.Entity;
			}

			if (inner.DraftApprover != null) _draftApprover = new FormattedEmployee(inner.DraftApprover);
			if (inner.FinalApprover != null) _finalApprover = new FormattedEmployee(inner.FinalApprover);

			// Fixes the fallback name and address as stored values, so later changes to the
			// billing entity do not change what a loaded invoice shows. The empty string stops the
			// getters from falling back again.
			base.BillingEntityName = BillingEntityName ?? "";
			base.BillingEntityAddress = BillingEntityAddress ?? "";

			// Records the retained amount as loaded, for later comparison with edits.
			InitialRetainedAmount = RetainedAmount;
		}

		/// <summary>
		/// Take the selected list of model objects, and group them together under a new group header item.
		/// </summary>
		/// <param name="selectedInvoiceItems"> List of the model objects to be grouped. </param>
		/// <exception cref="InvalidOperationException"> Cannot group items of different type </exception>
		public int GroupInvoiceItems(IList<FormattedInvoiceItem> selectedInvoiceItems)
		{
			// You can't group items of different type.
			if (selectedInvoiceItems.Select(ii => ii.ItemType).Distinct().Count() > 1)
			{
				throw new InvalidOperationException("Cannot group items of different type");
			}

			// The header takes the slot of the earliest selected row. Selecting rows at indexes 4,
			// 2 and 7 puts the group at index 2, which is computed before any removal shifts the
			// indexes.
			var toInsertAt = selectedInvoiceItems
				// Given a list of FormattedInvoiceItems 
				.Select(i=>new {index = RootInvoiceItems.IndexOf(i)})
				// Find the lower index number
				.Min(i => i.index);

			var newInvoiceItem = new FormattedInvoiceItem(this, new InvoiceItem
															{
																Title = "[Insert Group Name]",
																Summary = "",
																ItemType = selectedInvoiceItems.First().ItemType
															})
			                     	{
			                     		UnitPrice = 0,
										EditLineTotal = 0,
										IsGroupHeader = true,
			                     		TaxCode = selectedInvoiceItems.First().TaxCode // ItemTaxCode must be set after ItemType
			                     	};

			// While this flag is set, the add and remove handlers leave the inner InvoiceItems
			// list alone, so moving items under the new header does not delete their backing rows.
			_inGroupingMode = true;
			BeginUpdate();

			foreach (var item in selectedInvoiceItems.ToArray())
			{
				RootInvoiceItems.Remove(item);
				// Tax is cleared on each child so the header's UnitPrice, summed from child
				// LineTotals below, is an ex-tax figure.
				item.IncludesTax = false; // for the calculation of the parent, the items included need to not include tax. must do last

				// recursively remove all items in the tree to the parent, group header.
				MergeInto(newInvoiceItem, item);

				// If the group has no children, remove the backing invoice item
				if (item.IsGroupHeader && item.InvoiceItems.Count == 0)
				{
					InvoiceItems.Remove(item.Inner);
				}
			}
			// The flag is cleared before the header is inserted so that the insert does add the
			// header's backing row to InvoiceItems.
			_inGroupingMode = false;

			// BIND and merge entities.  Derive all of the derivative values and update the UI
			RootInvoiceItems.Insert(toInsertAt, newInvoiceItem);

			newInvoiceItem.Units = 1;
			newInvoiceItem.Tax = newInvoiceItem.InvoiceItems.Sum(ii => ii.Tax);
			// The header bills as one unit priced at the sum of its children. Children with line
			// totals 100 and 50 give UnitPrice and AdjustedTotal of 150.
			newInvoiceItem.AdjustedTotal = newInvoiceItem.UnitPrice = newInvoiceItem.InvoiceItems.Sum(ii => ii.LineTotal);

			// The header inherits a biller only when every child has the same biller name; mixed
			// billers leave it unset.
			if (!newInvoiceItem.InvoiceItems.Select(item => item.BillerName).Distinct().Skip(1).Any())
			{
				newInvoiceItem.Biller = newInvoiceItem.InvoiceItems.Select(ii => ii.Biller).First();
			}
			EndUpdate();
			return toInsertAt;
		}

		/// <summary>
		/// Merge the passed in item into the parameter collection. recursively expanding all items under the first items tree of children
		/// </summary>
		/// <param name="newInvoiceItem"> The header under which to collapse all of the invoice items under </param>
		/// <param name="item"> Work around parent/child relationships. update this reference, to update all in the tree </param>
		private static void MergeInto(FormattedInvoiceItem newInvoiceItem, FormattedInvoiceItem item)
		{
			newInvoiceItem.InvoiceItems.BeginUpdate();
			if (item.InvoiceItems.Count == 0)
			{
				newInvoiceItem.InvoiceItems.Add(item);
				item.ParentInvoiceItem = newInvoiceItem.Inner;
			}
			foreach (var ii in item.InvoiceItems.ToArray())
			{
				item.InvoiceItems.Remove(ii);
				MergeInto(newInvoiceItem, ii);
			}
			newInvoiceItem.InvoiceItems.EndUpdate();
		}

		/// <summary>
		/// Ungroup the selected set of Topic nodes, by removing them from the tree
		/// under the FormattedInvoiceItem and adding each topic child to the root collection
		/// </summary>
		/// <param name="selectedInvoiceItems">
		/// Topic nodes that are selected.
		/// </param>
		public void UnGroupInvoiceItems(IList<FormattedInvoiceItem> selectedInvoiceItems)
		{
			BeginUpdate();
			while (selectedInvoiceItems.Count > 0)
			{
				var invoiceItem = selectedInvoiceItems.First();
				invoiceItem.InvoiceItems.BeginUpdate();

				if (invoiceItem.InvoiceItems.Count > 0)
				{
					// Items are added to the root while iterating the child list, which relies on
					// RootInvoiceItems.Add leaving the child collection unchanged.
					foreach (var item in invoiceItem.InvoiceItems)
					{
						RootInvoiceItems.Add(item);
						item.ParentInvoiceItem = null;
						item.ParentInvoiceItemID = null;
					}
					RootInvoiceItems.Remove(invoiceItem);
				}
				else
				{
					// A childless item that is already at the root is left in place and only
					// removed from the selection.
					if (invoiceItem.ParentInvoiceItem != null)
					{
						invoiceItem.ParentInvoiceItem = null;
						invoiceItem.ParentInvoiceItemID = null;
						RootInvoiceItems.Add(invoiceItem);
					}
				}
				selectedInvoiceItems.Remove(invoiceItem);
				invoiceItem.InvoiceItems.EndUpdate();
			}
			EndUpdate();
		}

		private void RefreshTotalAmount()
		{
			/*
			 * The invoice item items are backed by the inner invoice items so
			 * when they are changed no propertyChanged notification is raised,
			 * so we raise one manually here if any of the invoice items are changed
			 */
			Inner.UpdateTotalAmount();
			// Passing null raises a change for every property, because edits to the inner items
			// raise no notifications of their own.
			NotifyPropertyChanged(null);
		}

		#region Formatted properties

		public override string Note
		{
			// Only the first note is shown, formatted as "date creator - text".
			get { return InvoiceNotes.Count > 0 ? InvoiceNotes[0].CreatedOn.Date.ToShortDateString() + " " + InvoiceNotes[0].CreatedBy + " - " + InvoiceNotes[0].Note : string.Empty; }
			set { Inner.Note = value; }
		}

		public override DateTime InvoiceDate
		{
			get { return DisplayDate ?? Inner.InvoiceDate; }
			set
			{
				// Assigning the same date leaves any DisplayDate override in place.
				if (Inner.InvoiceDate != value)
				{
					// Clearing DisplayDate means the getter shows the newly set InvoiceDate rather
					// than an older display override.
					Inner.DisplayDate = null;   // setting the invoice date sets the display date to null, pass-through requirement from invoice domain object
					Inner.InvoiceDate = value;
				}
			}
		}


		public override string BillingEntityName
		{
			get
			{
				if (base.BillingEntityName == null)
				{
					var entity = BillingEntity ?? (formattedClient != null ? formattedClient.Entity : null);
					return entity != null ? entity.PreferredName : null;
				}

				return base.BillingEntityName;
			}
			set
			{
				base.BillingEntityName = value;
			}
		}

		public override string BillingEntityAddress
		{
			get
			{
				if (base.BillingEntityAddress == null)
				{
					var entity = BillingEntity ?? (formattedClient != null ? formattedClient.Entity : null);
					return entity != null ? entity.BillingAddress : null;
				}

				return base.BillingEntityAddress;
			}
			set
			{
				base.BillingEntityAddress = value;
			}
		}


		public virtual decimal DisbursementsPaid
		{
			// Reads the sum of ItemAmountPaid across all backing items, nested ones included. The
			// setter writes a separate stored value, so what is set is not what is read.
			get { return Inner.InvoiceItems.Sum(ii => ii.ItemAmountPaid); }
			set { Inner.DisbursementsPaid = value; }
		}

		public virtual decimal? AmountPaid
		{
			get { return Inner.AmountPaid; }
			set { Inner.AmountPaid = value; }
		}

		public override string InvoiceTitle
		{
			get { return Inner.InvoiceTitle; }
			set { Inner.InvoiceTitle = value; }
		}

		public override bool IncludesTax
		{
			get { return Inner.IncludesTax; }
			set
			{
				try
				{
					BeginUpdate();
					Inner.IncludesTax = value;
					// Only root items are set here; grouping relies on children having tax cleared
					// when they are merged.
					foreach (FormattedInvoiceItem item in rootInvoiceItems)
					{
						item.IncludesTax = value;
					}
				}
				finally
				{
					EndUpdate();
				}
				NotifyPropertyChanged(null);
			}
		}

		public Func<long, decimal, decimal> TaxExpression { get; set; }

		public Func<long, decimal, decimal> TaxComponentExpression { get; set; }

		public virtual string NumberAndDate // used for linking invoices for debtor plans
		{
			get { return string.Format("{0} ({1:d})", InvoiceNumber, InvoiceDate); }
		}

		public virtual string MatterNumber
		{
			get { return formattedMatter == null ? null : formattedMatter.MatterNumber; }
		}

		public virtual string MatterDisplayName
		{
			get { return formattedMatter == null ? null : formattedMatter.DisplayName; }
		}

		public virtual string ResponsiblePerson
		{
			get { return formattedMatter == null ? null : formattedMatter.ResponsiblePersonName; }
		}

		public virtual string ActingPerson
		{
			get { return formattedMatter == null ? null : formattedMatter.ActingPersonName; }
		}

		public virtual string ClientFullName
		{
			get { return Client == null ? null : Client.FullName; }
		}

		public virtual string ClientSortName
		{
			get { return Client == null ? null : Client.SortName; }
		}

		public virtual long? ClientPartnerID
		{
			get { return Client == null ? default(long?) : Client.ClientPartnerID; }
		}

		/// <summary>
		/// Gets the client associated with the matter
		/// </summary>
		public virtual FormattedClient Client { get { return formattedClient; } }

		/// <summary>
		/// Gets the matter that the invoice belongs to
		/// </summary>
		public FormattedMatter Matter { get { return formattedMatter; } }


		/// <summary>
		/// Gets the approver for the invoice (Prepared by)
		/// </summary>
		public FormattedEmployee Approver
		{
			get { return _draftApprover; }
			set
			{
				// The reference check stops repeated assignments from rewriting the inner approver
				// and ID.
				if (!ReferenceEquals(_draftApprover, value))
				{
					_draftApprover = value;
					DraftApprover = value != null ? value.Inner : null;
					DraftApproverID = (value != null) ? value.EmployeeID : null;
				}
			}
		}

		public string ApproverName
		{
			get { return _draftApprover != null ? _draftApprover.FullName : null;  }
		}

		public FormattedEmployee FinalApprover
		{
			get { return _finalApprover; }
			set
			{
				if (!ReferenceEquals(_finalApprover, value))
				{
					_finalApprover = value;
					base.FinalApprover = value != null ? value.Inner : null;
					FinalApproverID = (value != null) ? value.EmployeeID : null;
				}
			}
		}

		public string FinalApproverName
		{
			get { return _finalApprover != null ? _finalApprover.FullName : null; }
		}

		public FormattedEntity BillingEntity
		{
			get { return _billingEntity; }
			set
			{
				if (!ReferenceEquals(_billingEntity, value))
				{
					_billingEntity = value;
					base.BillingEntity = value == null ? null : value.Inner;
					BillingEntityID = value == null ? null : value.EntityID;
				}
			}
		}

		public string BillingEmail
		{
			get
			{
				var e = _billingEntity;
				return e != null ? e.PrimaryEmail : null;
			}
		}

		public virtual InvoiceItemBindingList RootInvoiceItems
		{
			get { return rootInvoiceItems; }
		}

		public virtual decimal? TotalAmountExTax
		{
			get { return Inner.TotalAmountExTax; }
		}

		public virtual decimal? TotalTax
		{
			get { return Inner.TotalTax; }
		}

		public virtual decimal? Balance
		{
			get { return Inner.Balance; }
			set { Inner.Balance = value; }
		}

		public virtual decimal? ClearedTrustBalance
		{
			get { return MatterAccountSummary == null ? null : MatterAccountSummary.ClearedTrustBalance; }
		}

		public virtual decimal? UnprotectedTrustBalance
		{
			// Adds ProtectedTrustAmount, treating a null protected amount as 0. Money held in trust
			// is a negative balance: TrustBalance -1000 and protected 200 give -800.
			get { return MatterAccountSummary == null ? null : MatterAccountSummary.TrustBalance + (MatterAccountSummary.ProtectedTrustAmount ?? 0); }
		}

		public virtual decimal? UnpaidDisbursements
		{
			get { return Inner.UnpaidDisbursements; }
		}

		public virtual decimal? UnpaidAnticipatedDisbursements
		{
			get { return Inner.UnpaidAnticipatedDisbursements; }
		}

		public virtual decimal? ProtectedTrustAmount
		{
			get { return MatterAccountSummary == null ? null : MatterAccountSummary.ProtectedTrustAmount; }
		}

		public virtual string MatterDetails
		{
			get { return Matter == null ? null : Matter.Details; }
		}

		public virtual string DisplayName
		{
			get { return string.Format("Invoice {0}", InvoiceNumber ?? "Draft"); }
		}

		//	extension properties
		public virtual string DebtorPlanName { get; set; }

		public virtual string DebtorPlanStage { get; set; }

		public string DebtorPlanStageKey { get { return string.Format("{0} - {1}", DebtorPlanID, DebtorStageDays); } }

		#endregion

		/// <summary>
		/// Gets the InvoiceNumber and Client
		/// </summary>
		/// <returns>
		/// FormattedInvoice
		/// </returns>
		public override string ToString() { return DisplayName; }

		/// <summary>
		/// Batches all changes so that only one change event is raised
		/// </summary>
		/// <remarks>
		/// All calls to this method must be balanced with a call to <see cref="EndUpdate"/>.
		/// </remarks>
		public void BeginUpdate() { RootInvoiceItems.BeginUpdate(); }

		/// <summary>
		/// Completes all batched changes and raises a change event.
		/// </summary>
		public void EndUpdate() { RootInvoiceItems.EndUpdate(); RefreshTotalAmount(); }

		/// <summary>
		/// Gets the remaining balance of the client trust balance after invoice has been paid
		/// </summary>
		public decimal? InitialRetainedAmount { get; set; }

		/// <summary>
		/// Gets any unpaid disbursements on the matter.
		/// </summary>
		public decimal? PendingFees { get; set; }

		public virtual UIMatterAccountSummary MatterAccountSummary
		{
			get { return accountSummary; }
			set
			{
				if (!ReferenceEquals(accountSummary, value))
				{
					accountSummary = value;
					// UnprotectedTrustBalance and ProtectedTrustAmount also read this summary but
					// are not notified here.
					NotifyPropertyChanged("MatterTrustBalance");
					NotifyPropertyChanged("ClearedTrustBalance");
					NotifyPropertyChanged("MatterOfficeBalance");
				}
			}

		}
		/// <summary>
		/// Gets client trust balance held by LANBEREX for the matter of the invoice
		/// </summary>
		public decimal? MatterTrustBalance
		{
			get { return MatterAccountSummary == null ? null : MatterAccountSummary.TrustBalance; }
		}

		public override ObservableSet<InvoiceLabel> InvoiceLabels
		{
			get { return Inner.InvoiceLabels; }
			set { Inner.InvoiceLabels = value; }
		}

		public string LabelNames
		{
			get
			{
				// Null labels are skipped; null is returned rather than an empty string when no
				// label remains.
				return InvoiceLabels != null && InvoiceLabels.Count > 0 && InvoiceLabels.Where(l => l != null).Any() ?
					string.Join(", ", InvoiceLabels.Where(l => l != null).Select(il => il.Label.Name).ToArray()) : null;
			}
		}

		/// <summary>
		/// Gets the client office balance held by LANBEREX for the matter of the invoice
		/// </summary>
		public decimal? MatterOfficeBalance
		{
			get { return MatterAccountSummary == null ? null : MatterAccountSummary.OfficeBalance; } 
		}

		public Image ResponsiblePersonSignature
		{
			get { return formattedMatter?.ResponsiblePerson?.Signature; }
		}

		public Image ActingPersonSignature
		{
			get { return formattedMatter?.ActingPerson?.Signature; }
		}

		public Image ApproverPersonSignature
		{
			get { return _draftApprover?.Signature; }
		}

		public virtual decimal? AmountToPay
		{
			get { return amountToPay; }
			set
			{
				NotifyPropertyChanging("AmountToPay");
				amountToPay = value;
				NotifyPropertyChanged("AmountToPay");
			}
		}

		public virtual string CanApprove
		{
			get { return canApprove; }
			set
			{
				canApprove = value;
				NotifyPropertyChanged("CanApprove");
			}
		}


		/// <summary>
		/// This auto-property is separate from the _childInvoices list built in OnDecorate.
		/// </summary>
		public IList<FormattedInvoice> ChildInvoices { get; set; }
	
		
		public override Invoice Parent
		{
			get { return base.Parent; }
			set { base.Parent = value; }
		}

		public override DebtorPlan DebtorPlan
		{
			get { return base.DebtorPlan; }
			set { base.DebtorPlan = value; }
		}

		public override ObservableSet<LedgerEntry> LedgerEntries
		{
			get { return base.LedgerEntries; }
			set { base.LedgerEntries = value; }
		}

		public override Guid? SplitInvoiceSetID
		{
			get { return base.SplitInvoiceSetID; }
			set { base.SplitInvoiceSetID = value; }
		}

		private void OnRootInvoiceItemAddingNew(object sender, AddingNewEventArgs e)
		{
			// New rows created by the binding list are given this invoice as their owner.
			e.NewObject = new FormattedInvoiceItem(this);
		}

		private void OnRootInvoiceItemAdded(object sender, ItemTrackingList<FormattedInvoiceItem>.EntityEventArg e)
		{
			if (_inGroupingMode)
			{
				return;
			}
			// The inner list is checked before inserting, so an item whose backing row is already
			// present is not added twice.
			if (!InvoiceItems.Contains(e.Entity.Inner))
			{
				// Assumes the root index matches the position in the inner flat list, which holds
				// only while no groups exist ahead of it.
				InvoiceItems.Insert(e.Index, e.Entity.Inner);
			}
		}

		private void OnRootInvoiceItemRemoved(object sender, ItemTrackingList<FormattedInvoiceItem>.EntityEventArg e)
		{
			if (_inGroupingMode)
			{
				return;
			}
			if (InvoiceItems.Contains(e.Entity.Inner))
			{
				InvoiceItems.Remove(e.Entity.Inner);
			}
		}

		private void OnRootInvoiceItemsChanged(object sender, ListChangedEventArgs e)
		{
			RefreshTotalAmount();
		}
	}
}
