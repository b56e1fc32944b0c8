/*
 * Contract for an accounting event handler that reports which event types it accepts, then
 * processes or later reverses them.
 */
using System;
using LANBEREX.Accounting.Interface.AccountingEvents;

namespace LANBEREX.Accounting.Interface.Services
{

    public interface IAccountingEventProcessor
    {

        bool SupportsEventType(Type aEventType);

        void Process<TEvent>(TEvent aEvent) where TEvent : IAccountingEvent;

        /// <summary>
        /// Reverses a previously processed event as of the given time.
        /// </summary>
        void Reverse<TEvent>(DateTime reversalTime, TEvent original) where TEvent : IAccountingEvent;

    }
}
