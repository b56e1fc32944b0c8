/*
 * Wraps a Lodgement record for the client UI, adding display-ready views of its related matter,
 * invoice, account, journal, other entity, payment and employees. The views use services taken
 * from the WorkItem. Each lazy getter fetches its object the first time it is read while the
 * related ID is set, then caches it in a field. Setters update the cache together with the
 * underlying ID or entity and raise change notifications. CanLodge and CanPost check whether the
 * lodgement is ready for those actions, and GetEvent turns the lodgement into an accounting event
 * whose kind, allocation and journal depend on Type.
 */
#region Using Directives

using System;
using System.Linq;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Accounting.Interface.AccountingEvents;

using Microsoft.Practices.CompositeUI;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

using LANBEREX.SmartClient.BusinessCore.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

using DevExpress.Data.Filtering;

#endregion

namespace SelbeRa.SmartClient.Accounting.Interface.BusinessEntities
{
	public class UILodgement : LodgementDecorator
	{
		private IAccountingService _accountingSvc;
		private IBusinessCoreService _businessCoreSvc;
		private IBusinessCoreClientService _businessClientSvc;
		private FormattedMatter _matter;
		private FormattedInvoice _invoice;
        private FormattedPayment _payment;
		private IEntityTranslatorService _translatorSvc;
		private FormattedAccount _account;
		private FormattedEntity _otherEntity;
        private FormattedEmployee _processedBy;
        private FormattedEmployee _receivedBy;
        private FormattedEmployee _lodgedBy;
        private FormattedJournal _journal;


		/// <summary>
		/// A new lodgement starts in the Received state, as a General lodgement, received today.
		/// </summary>
		public UILodgement(WorkItem workItem)
			: this(new Lodgement() { State = (Int16)LodgementState.Received, Type = (Int16)LodgementType.General, ReceivedOn = DateTime.Today }, workItem)
		{

		}

		/// <summary>
		/// Every lazy getter and GetEvent depend on the four services resolved here from the
		/// WorkItem.
		/// </summary>
		public UILodgement(Lodgement inner, WorkItem workItem)
			: base(inner)
		{
			this._accountingSvc = workItem.Services.Get<IAccountingService>();
			this._businessCoreSvc = workItem.Services.Get<IBusinessCoreService>();
			this._businessClientSvc = workItem.Services.Get<IBusinessCoreClientService>();
			this._translatorSvc = workItem.Services.Get<IEntityTranslatorService>();
		}

		/// <summary>
		/// Fills the caches from objects already attached to the inner record, so the getters do
		/// not fetch those objects again. Only the inner record is read here, not the service
		/// fields.
		/// </summary>
		protected override void OnDecorate(Lodgement inner)
		{
			if (inner.Payment != null)
				this._payment = new FormattedPayment(inner.Payment);
			if (inner.LodgedBy != null)
				this._lodgedBy = new FormattedEmployee(inner.LodgedBy);
			if (inner.ReceivedBy != null)
				this._receivedBy = new FormattedEmployee(inner.ReceivedBy);
			if (inner.ProcessedBy != null)
				this._processedBy = new FormattedEmployee(inner.ProcessedBy);
		}

		public string TypeName
		{
			get
			{
				return ((LodgementType)this.Type).GetDisplayName();
			}
		}
		public string StateName
		{
			get
			{
				return ((LodgementState)this.State).GetDisplayName();
			}
		}
		/// <summary>
		/// When InvoiceID is set, the invoice's matter is returned and the matter cache is ignored.
		/// Otherwise the matter is loaded once by MatterID.
		/// </summary>
		public FormattedMatter Matter
		{
			get
			{
				if (this.InvoiceID == null)
				{
					if (this._matter == null)
					{
						if (this.MatterID != null)
						{
							try
							{
								this._matter = this._businessClientSvc.GetMatterByID(this.MatterID.Value);
							}
							catch
							{
								// If the lookup throws, a placeholder that keeps the real MatterID
								// but shows "<Hidden>" text is cached. Later reads return it and
								// do not retry the lookup.
								this._matter = new FormattedMatter
								{
									MatterID = this.MatterID.Value,
									MatterNumber = "<Hidden>",
									Client = new FormattedClient
									{
										Entity = new FormattedEntity
										{
											OrganisationName = "<Hidden>"
										}
									}
									,
									Details = "<Hidden>"
								};
							}
						}

					}
				}
				else
					return this.Invoice?.Matter;

				return this._matter;
			}
			set
			{
				this._matter = value;
				// Clearing the matter sets MatterID to null, and the override below then also
				// clears the cache and raises "Matter".
				this.MatterID = value == null ? default(Int64?) : value.MatterID;
			}
		}
		/// <summary>
		/// Only a null value clears the cached matter. A non-null ID leaves the cache as it is, so
		/// the Matter setter is the path that replaces both together.
		/// </summary>
		public override Int64? MatterID
		{
			get
			{
				return base.MatterID;
			}
			set
			{
				base.MatterID = value;
				if (value == null)
				{
					this._matter = null;
					this.NotifyPropertyChanged("Matter");
				}
			}
		}

		public FormattedEntity OtherEntity
		{
			get
			{
				if (this._otherEntity == null)
					if (this.OtherEntityID != null)
					{
						// Takes the first search result, translated to Entity and wrapped. The
						// result is null when nothing matches.
						this._otherEntity = _businessCoreSvc.FindEntity(new EntitySearchCriteria { EntityID = OtherEntityID.Value }, new PageInfo(0, 1)).Select(en => new FormattedEntity(_translatorSvc.Translate<Entity>(en))).FirstOrDefault();
					}
				return this._otherEntity;
			}
			set
			{
				// Compares by reference, so assigning the same instance does nothing. A new value
				// copies its full name and billing address into the record's own fields, and null
				// clears all three.
				if (this._otherEntity != value)
				{
					this._otherEntity = value;
					base.OtherEntity = value?.Inner;
					this.OtherEntityName = value?.FullName;
					this.OtherEntityAddress = value?.BillingAddress;
					NotifyPropertyChanged("OtherEntityID");
					NotifyPropertyChanged("OtherEntityName");
					NotifyPropertyChanged("OtherEntityAddress");

				}
			}
		}

		public bool CanLodge()
		{
			// Needs an allocation target, meaning an invoice or a matter. ControlledMoney
			// lodgements also need a MatterID, and other types do not. Reading
			// AllocationTargetName can trigger service lookups.
			return this.AllocationTargetName != null && (this.Type == (Int16)LodgementType.ControlledMoney ? this.MatterID != null : true);
		}

		public bool CanPost()
		{
			// Journal and account IDs must both be set and non-zero, and a target must exist. For
			// example, JournalID 0 with AccountID 5 returns false.
			return this.JournalID != null && this.AccountID != null && this.AccountID != 0 && this.JournalID != 0 && this.AllocationTargetName != null;
		}

		public FormattedInvoice Invoice
		{
			get
			{
				if (this._invoice == null)
				{
					if (this.InvoiceID != null)
					{
						// SingleOrDefault throws if the search returns more than one invoice for
						// the ID.
						this._invoice = _accountingSvc.FindInvoicesByCriteria(new InvoiceSearchCriteria { InvoiceIDs = new Int64[] { this.InvoiceID.Value } }, new PageInfo(0, 1)).Select(iv => new FormattedInvoice(_translatorSvc.Translate<Invoice>(iv))).SingleOrDefault();
					}
				}
				return this._invoice;
			}
			set
			{
				this._invoice = value;
				this.InvoiceID = value == null ? default(Int64?) : value.InvoiceID;
			}
		}

		public FormattedAccount Account
		{
			get
			{
				if (this._account == null)
				{
					if (this.AccountID != null)
					{
						// Wraps the Account from the returned summary directly, without going
						// through the translator.
						var acctSummary = this._accountingSvc.GetAccount(AccountID.Value);
						this._account = new FormattedAccount(acctSummary.Account);
					}
				}
				return this._account;
			}
			set
			{
				if (this._account != value)
				{
					this._account = value;
					base.Account = value?.Inner;

					// Only "Account" is raised here, not "AccountID".
					this.NotifyPropertyChanged("Account");

				}
			}
		}

		public FormattedJournal Journal
		{
			get
			{
				if (this._journal == null)
				{
					if (this.JournalID != null)
					{
						var fjl = _translatorSvc.Translate<Journal>(_accountingSvc.GetJournal(JournalID.Value));
						this._journal = new FormattedJournal(fjl);
					}
				}

				return this._journal;
			}
			set
			{
				if (this._journal != value)
				{
					this._journal = value;
					base.Journal = value?.Inner;
					// A new journal picks one of its cash accounts, the default one first, because
					// descending order on a bool puts true first. If the journal has no cash
					// accounts, Account becomes null. Setting the journal to null leaves Account
					// unchanged.
					if (value != null)
						this.Account = value.GetAccounts(AccountType.Cash).Select(a => new FormattedAccount(a)).OrderByDescending(ac => ac.IsDefault).FirstOrDefault();
				}
			}
		}

		/// <summary>
		/// LodgedBy, ReceivedBy and ProcessedBy are read-only. Each is loaded by its employee ID
		/// when it was not seeded from the inner record.
		/// </summary>
		public FormattedEmployee LodgedBy
		{
			get
			{
				if (this._lodgedBy == null)
				{
					if (this.LodgedByEmployeeID != null)
					{
						this._lodgedBy = this._businessClientSvc.GetEmployeeByID(LodgedByEmployeeID.Value);
					}
				}
				return this._lodgedBy;
			}
		}

		public FormattedEmployee ReceivedBy
		{
			get
			{
				if (this._receivedBy == null)
				{
					if (this.ReceivedByEmployeeID != null)
					{
						this._receivedBy = this._businessClientSvc.GetEmployeeByID(ReceivedByEmployeeID.Value);
					}
				}
				return this._receivedBy;
			}
		}

		public FormattedEmployee ProcessedBy
		{
			get
			{
				if (this._processedBy == null)
				{
					if (this.ProcessedByEmployeeID != null)
					{
						this._processedBy = this._businessClientSvc.GetEmployeeByID(ProcessedByEmployeeID.Value);
					}
				}
				return this._processedBy;
			}
		}

		public FormattedPayment Payment
		{
			get
			{
				// Payment is never fetched lazily. It is set only by OnDecorate or by this setter.
				return _payment;
			}
			set
			{
				if (this._payment != value)
				{
					this._payment = value;
					this.NotifyPropertyChanged("Payment");

				}
			}
		}

		public string PaymentMethodName
		{
			get
			{
				return Payment?.PaymentMethod?.PaymentMethodName;
			}
		}

		public string PaymentReference
		{
			get
			{
				// Joins the EFT reference and the cheque number, treating a null part as empty.
				// For example, EFT "X1" with no cheque gives "X1". With no payment the result is
				// "", not null.
				return Payment?.EFTReference + Payment?.ChequeNumber;
			}
		}
		public string AllocationTargetName
		{
			get
			{
				// The invoice takes precedence over the matter. The cast to object lets ?? pick
				// between the two types, and the result is null when neither exists.
				return ((object)this.Invoice ?? this.Matter)?.ToString();
			}
		}

		/// <summary>
		/// Builds the event for the lodgement's Type. Every branch reads Payment.Inner, so a
		/// payment must be attached before this is called. The ControlledMoney branch also reads
		/// AccountID.Value.
		/// </summary>
		public IAccountingEvent GetEvent()
		{
			if (this.Type == (Int16)LodgementType.ControlledMoney)
			{
				// Controlled money is recorded as a deposit into the controlled money ledger that
				// is looked up from AccountID.
				var e = new ControlledMoneyTransactionEvent
				{
					EventTime = this.ReceivedOn,
					Description = this.Reason,
					Memo = this.Memo,
					EventInfo = new ControlledMoneyTransactionEventData
					{
						Amount = this.Amount,
						EntryDate = this.ReceivedOn,
						ControlledMoneyLedgerID = _accountingSvc.GetControlledMoneyLedgerByAccount(this.AccountID.Value).ControlledMoneyLedger.ControlledMoneyLedgerID,
						OtherEntity = this.OtherEntityName,
						OtherEntityAddress = this.OtherEntityAddress,
						TransactionType = ControlledMoneyTransactionType.Deposit,
						PaymentInfo = this._translatorSvc.Translate<PaymentData>(this.Payment.Inner),
						StorageID = this.StorageID
					}
				};
				return e;
			}
			else
				if (this.Type == (Int16)LodgementType.CreditFunds)
			{
				// Credit funds allocate the full Amount to the matter's credits. A missing
				// division, account or journal becomes 0.
				var e = new OfficeReceiptEvent
				{
					EventTime = this.ReceivedOn,
					Description = this.Reason,
					Memo = this.Memo,
					EventInfo = new ReceiptEventData
					{
						DivisionID = this.Matter?.DivisionID ?? 0,
						AccountID = this.AccountID ?? 0,
						Allocations = new AllocationTarget[]{
							new AllocationTarget{
								AllocationTargetType = AllocationTargetTypes.MatterCredits,
								MatterID = this.Matter?.MatterID,
								AmountApplied = this.Amount,
								Description = this.Reason
							}
						},
						Amount = this.Amount,
						JournalID = this.JournalID ?? 0,
						OtherEntityAddress = this.OtherEntityAddress,
						OtherParty = this.OtherEntityName,
						PaymentInfo = _translatorSvc.Translate<PaymentData>(this.Payment.Inner),
						StorageID = this.StorageID
					}
				};
				return e;
			}
			else
				if (this.Type == (Int16)LodgementType.General)
			{
				// A general receipt carries no allocations, so the amount is not applied to any
				// matter or invoice.
				var e = new OfficeReceiptEvent
				{
					EventTime = this.ReceivedOn,
					Description = this.Reason,
					Memo = this.Memo,
					EventInfo = new ReceiptEventData
					{
						DivisionID = this.Matter?.DivisionID ?? 0,
						AccountID = this.AccountID ?? 0,
						Allocations = new AllocationTarget[]{

						},
						Amount = this.Amount,
						JournalID = this.JournalID ?? 0,
						OtherEntityAddress = this.OtherEntityAddress,
						OtherParty = this.OtherEntityName,
						PaymentInfo = _translatorSvc.Translate<PaymentData>(this.Payment.Inner),
						StorageID = this.StorageID
					}
				};
				return e;
			}
			else
				if (this.Type == (Int16)LodgementType.Invoice)
			{
				// The trust journal of the matter's division is looked up only when a matter is
				// present. Otherwise jtID stays null.
				Int64? jtID = null;
				if (this.Matter != null)
				{
					var journQuery = from ad in this._accountingSvc.FindAccountingDivisions()
									 where ad.Division.DivisionID == this.Matter.DivisionID
									 select ad.AccountingDivision.TrustJournalID;
					jtID = journQuery.FirstOrDefault();
				}

				var e = new OfficeReceiptEvent
				{
					EventTime = this.ReceivedOn,
					Description = this.Reason,
					Memo = this.Memo,
					EventInfo = new ReceiptEventData
					{
						DivisionID = this.Matter?.DivisionID ?? 0,
						AccountID = this.AccountID ?? 0,
						Allocations = new AllocationTarget[]{
							new AllocationTarget{
								// The whole amount is applied to the lodgement's invoice.
								AllocationTargetType = AllocationTargetTypes.Invoice,
								InvoiceID= this.InvoiceID,
								AmountApplied = this.Amount,
								Description = this.Reason
							}
						},
						Amount = this.Amount,
						JournalID = this.JournalID ?? jtID ?? 0,
						OtherEntityAddress = this.OtherEntityAddress,
						OtherParty = this.OtherEntityName,
						PaymentInfo = _translatorSvc.Translate<PaymentData>(this.Payment.Inner),
						StorageID = this.StorageID
					}
				};
				return e;
			}
			else
					if (this.Type == (Int16)LodgementType.Trust)
			{
				Int64? jtID = null;
				if (this.Matter != null)
				{
					var journQuery = from ad in this._accountingSvc.FindAccountingDivisions()
									 where ad.Division.DivisionID == this.Matter.DivisionID
									 select ad.AccountingDivision.TrustJournalID;
					jtID = journQuery.FirstOrDefault();
				}

				// A trust receipt always uses the division trust journal and ignores JournalID.
				// Its allocation carries IsProtected as the protected-trust flag.
				var e = new TrustReceiptEvent
				{
					EventTime = this.ReceivedOn,
					Description = this.Reason,
					Memo = this.Memo,
					EventInfo = new ReceiptEventData
					{
						DivisionID = this.Matter?.DivisionID ?? 0,
						AccountID = this.AccountID ?? 0,
						Allocations = new AllocationTarget[]{
							new AllocationTarget{
								AllocationTargetType = AllocationTargetTypes.MatterCredits,
								MatterID=  this.MatterID,
								AmountApplied = this.Amount,
								Description = this.Reason,
								ProtectedTrust = this.IsProtected
							}
						},
						Amount = this.Amount,
						JournalID = jtID ?? 0,
						OtherEntityAddress = this.OtherEntityAddress,
						OtherParty = this.OtherEntityName,
						PaymentInfo = _translatorSvc.Translate<PaymentData>(this.Payment.Inner),
						StorageID = this.StorageID
					}
				};
				return e;
			}
			else
			{
				// Any Type value other than the five handled above throws here.
				throw new NotSupportedException("Lodgement type not supported");
			}
		}

	}
}
