using System;
using System.Collections.Generic;
using System.Linq;

using LANBEREX.Infrastructure.Domain;
using LANBEREX.Accounting.Interface.Constants;


namespace LANBEREX.Accounting.Interface.AccountingEvents
{
	/// <summary>
	/// This interface provides a way to communicate with accounting events in the base event form (AccountingEvent).
	/// When a service is invoked from the UI, it will know nothing of the specific events, instead they will send
	/// base events 'Accounting Events' which get mapped to the specific implementation. 
	/// </summary>
	public interface IAccountingEvent
	{
		/// <summary>
		/// Copies a base event into this typed event; the pair with GetState turns one into the
		/// other.
		/// </summary>
		void LoadState(AccountingEvent state);
		AccountingEvent GetState();

		long AccountingEventID { get; }
        /// <summary>
        /// Settable, unlike AccountingEventID, so an identity can be set on the client side.
        /// </summary>
        Guid EventGuid { get; set; }
		short EventType { get; }
		/// <summary>
		/// Row version bytes for concurrency checks.
		/// </summary>
		byte[] Timestamp { get; }
		/// <summary>
		/// True while the event is not yet saved.
		/// </summary>
		bool IsTransient { get; }
		DateTime EventTime { get; set; }
		/// <summary>
		/// Stored as short; values follow AccountingEventStatus.
		/// </summary>
		short EventStatus { get; set; }
		string Description { get; set; }

		// Optional Related Events
		IAccountingEvent ReplacedByEvent { get; set; }
		/// <summary>
		/// Links this event to an earlier event that it corrects.
		/// </summary>
		IAccountingEvent AdjustsEvent { get; set; }
		IList<IAccountingEvent> SecondaryEvents { get; }
		
		IList<AccountingEntry> AccountingEntries { get; }
	}
}
