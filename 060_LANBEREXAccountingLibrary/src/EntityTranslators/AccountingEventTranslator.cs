/*
 * Turns AccountingEvent records into typed IAccountingEvent objects and packs them into
 * AccountingEventAggregate transfer objects. Translate chooses one of three paths from the target
 * type and the source's runtime type. Both paths that yield an IAccountingEvent go through
 * Interpret, which picks a concrete event class from EventType, loads its state, and recursively
 * converts the adjusted event and any secondary events. The aggregate path flattens the event's
 * entries into separate ID arrays, and the aggregate-to-event path rebuilds one entry per ID.
 */
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Exceptions;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using System;
using System.Linq;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
	public class AccountingEventTranslator : IEntityTranslator
	{
		#region IEntityTranslator Members

		public bool CanTranslate( Type targetType, Type sourceType )
		{
			return ( typeof( IAccountingEvent ).IsAssignableFrom( targetType ) && typeof( AccountingEventAggregate ).IsAssignableFrom( sourceType ) )
				|| ( typeof( IAccountingEvent ).IsAssignableFrom( targetType ) && typeof( AccountingEvent ).IsAssignableFrom( sourceType ) )
				|| ( typeof( AccountingEventAggregate ).IsAssignableFrom( targetType ) && typeof( AccountingEvent ).IsAssignableFrom( sourceType ) )
			;
		}

		public bool CanTranslate<TTarget, TSource>()
		{
			return CanTranslate( typeof( TTarget ), typeof( TSource ) );
		}

		public object Translate( IEntityTranslatorService service, Type targetType, object source )
		{
			if ( typeof( IAccountingEvent ).IsAssignableFrom( targetType ) && source is AccountingEventAggregate )
			{
				var aggregate = (AccountingEventAggregate)source;

				// Entries are appended to the event Interpret produced, so each TransactionID and
				// LedgerEntryID in the aggregate becomes its own AccountingEntry with only that
				// one ID set. For example, TransactionIDs [5, 6] and LedgerEntryIDs [9] add three
				// entries, transactions first.
				var accountingEvent = Interpret( aggregate.AccountingEvent );

				//
				// Add in links
				//
				foreach ( var item in aggregate.TransactionIDs.Select( tx => new AccountingEntry() { TransactionID = tx } ) )
					accountingEvent.AccountingEntries.Add( item );
				foreach ( var item in aggregate.LedgerEntryIDs.Select( le => new AccountingEntry() { LedgerEntryID = le } ) )
					accountingEvent.AccountingEntries.Add( item );

				return accountingEvent;
			}
			else if ( typeof( IAccountingEvent ).IsAssignableFrom( targetType ) && source is AccountingEvent )
			{
				var evt = (AccountingEvent)source;

				return Interpret( evt );
			}
			else if ( typeof( AccountingEventAggregate ).IsAssignableFrom( targetType ) )
			{
				// This branch checks only the target type, so the source must be an
				// AccountingEvent for the cast to succeed.
				var accountingEvent = (AccountingEvent)source;

				// An entry carrying both a LedgerEntryID and a TransactionID lands in both arrays,
				// and an entry with neither is left out of both. Secondary events are reduced to
				// their AccountingEventID values.
				return new AccountingEventAggregate()
				{
					AccountingEvent = accountingEvent,
					LedgerEntryIDs = accountingEvent.AccountingEntries.Where( ae => ae.LedgerEntryID.HasValue ).Select( ae => ae.LedgerEntryID.Value ).ToArray(),
					TransactionIDs = accountingEvent.AccountingEntries.Where( ae => ae.TransactionID.HasValue ).Select( ae => ae.TransactionID.Value ).ToArray(),
					SecondaryEventIDs = accountingEvent.SecondaryEvents.Select( se => se.AccountingEventID ).ToArray(),
				};
			}
			else
			{
				throw new EntityTranslatorException( "No translator available for this transaction" );
			}
		}

		public TTarget Translate<TTarget>( IEntityTranslatorService service, object source )
		{
			return ( TTarget )Translate( service, typeof( TTarget ), source );
		}

		#endregion

		/// <summary>
		/// Builds the typed event for one record, then recurses into AdjustsEvent and each
		/// secondary event, so a chain of adjustments becomes a matching chain of typed events.
		/// </summary>
		private static IAccountingEvent Interpret( AccountingEvent aEvent )
		{
			IAccountingEvent evt;

			// Several event types share a class; for example, both transfer directions map to
			// TrustOfficeTransferEvent. Any EventType without a case raises a fault carrying
			// AccountingErrorCode.EventNotSupported and the type value.
			switch ( ( AccountingEventType )aEvent.EventType )
			{
				case AccountingEventType.TrustToOfficeTransfer:
				case AccountingEventType.OfficeToTrustTransfer:
					evt = new TrustOfficeTransferEvent();
					break;
				// The obsolete office payment kinds are read as office payments, as their
				// Obsolete note says.
				case AccountingEventType.OfficePaymentForClient:
				case AccountingEventType.OfficePayment:
				case AccountingEventType.OfficeRefundCreditToClient:
				case AccountingEventType.OfficePayingOfficeExpenses:
				case AccountingEventType.OfficePayingDisbursement:
					evt = new OfficePaymentEvent();
					break;
				case AccountingEventType.OfficeReceipt:
					evt = new OfficeReceiptEvent();
					break;
				case AccountingEventType.TrustReceipt:
					evt = new TrustReceiptEvent();
					break;
				case AccountingEventType.TrustPayment:
					evt = new TrustPaymentEvent();
					break;
				case AccountingEventType.ApplyCredit:
					evt = new ApplyCreditEvent();
					break;
				case AccountingEventType.Sale:
					evt = new SaleEvent();
					break;
				case AccountingEventType.FinaliseSale:
					evt = new FinaliseSaleEvent();
					break;
				case AccountingEventType.Purchase:
					evt = new PurchaseEvent();
					break;
				case AccountingEventType.IssueCredit:
					evt = new IssueCreditEvent();
					break;
				case AccountingEventType.WriteOffDisbursement:
					evt = new WriteOffDisbursementEvent();
					break;
				case AccountingEventType.WriteOffSale:
					evt = new WriteOffSalesEvent();
					break;
				case AccountingEventType.BankDeposit:
					evt = new BankDepositEvent();
					break;
				case AccountingEventType.UnlinkOfficeReceipt:
					evt = new UnlinkOfficeReceiptEvent();
					break;
				case AccountingEventType.ControlledMoneyTransaction:
					evt = new ControlledMoneyTransactionEvent();
					break;
				case AccountingEventType.GeneralJournal:
					evt = new GeneralJournalEvent();
					break;
				default:
					throw FaultUtils.CreateFaultException( new AccountingFault( AccountingErrorCode.EventNotSupported, (AccountingEventType) aEvent.EventType ) );
			}

			// LoadState fills the new instance from the record before the linked events are
			// attached below.
			evt.LoadState( aEvent );

			if ( aEvent.AdjustsEvent != null )
			{
				evt.AdjustsEvent = Interpret( aEvent.AdjustsEvent );
			}

			if ( aEvent.SecondaryEvents != null )
			{
				foreach ( var secondaryEvent in aEvent.SecondaryEvents )
				{
					evt.SecondaryEvents.Add( Interpret( secondaryEvent ) );
				}
			}

			return evt;
		}
	}
}
