using System;
using LANBEREX.Accounting.Interface.AccountingEvents;

namespace LANBEREX.Accounting.Interface.Services
{
    /// <summary>
    /// Responsible for accounting event abstraction / translation and routing
    /// as well as persistence or post processing
    /// </summary>
    public interface IAccountingEventService
    {
        /// <summary>
        /// Processes an event immediately
        /// </summary>
        /// <typeparam name="TEvent"></typeparam>
        /// <param name="aEvent"></param>
        TEvent Process<TEvent>(TEvent aEvent) where TEvent : IAccountingEvent;

        /// <summary>
        /// Processes the event synchronously - if one is already being processed on the stack then just return
        /// </summary>
        /// <typeparam name="TEvent"></typeparam>
        /// <param name="aEvent"></param>
        TEvent Push<TEvent>(TEvent aEvent) where TEvent : IAccountingEvent;

        /// <summary>
        /// Enqueues an event to be processed asynchronously
        /// </summary>
        /// <typeparam name="TEvent"></typeparam>
        /// <param name="aEvent"></param>
        TEvent Enqueue<TEvent>(TEvent aEvent) where TEvent : IAccountingEvent;

        /// <summary>
        /// Reverses the event identified by eventUid at eventTime, recording memo, and returns the
        /// resulting event. Unlike Process, Push and Enqueue, this takes an identifier rather than
        /// the event object, so the original must be found by its Guid.
        /// </summary>
        IAccountingEvent Reverse(DateTime eventTime, Guid eventUid, string memo);
        
        /// <summary>
        /// Registers an event processor
        /// </summary>
        void RegisterProcessor(IAccountingEventProcessor processor);

        /// <summary>
        /// Registers a processor for one explicit event type, alongside the overload that takes
        /// only the processor, which can report its own types through SupportsEventType.
        /// </summary>
        void RegisterProcessor(Type eventType, IAccountingEventProcessor processor);

        /// <summary>
        /// Unregisters an event processor
        /// </summary>
        void UnregisterProcessor(IAccountingEventProcessor processor);

        /// <summary>
        /// Registers a historical event.
        /// </summary>
        /// <typeparam name="TEvent">The type of the event.</typeparam>
        /// <param name="historicalEvent">The event to register.</param>
        /// <returns></returns>
        TEvent RegisterHistoricalEvent<TEvent>(TEvent historicalEvent)
            where TEvent : IAccountingEvent;
    }
}
