namespace LANBEREX.Accounting.Interface.AccountingEvents
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using LANBEREX.Accounting.Interface.Constants;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Library;

    /// <summary>
    /// Wraps a persisted domain event record. Typed details live in EventInfo and are saved as text
    /// in EventData. TEventInfo needs a parameterless constructor so that empty data still yields
    /// an object.
    /// </summary>
    public class AccountingEvent<TEventInfo>
        : IAccountingEvent
        where TEventInfo : new()
    {
        private Infrastructure.Domain.AccountingEvent _state;
        private readonly AccountingEventType _eventType;
        // note that we need to retain the list but NOT the actual objects because the caller may update their
        // reference but it won't be reflected in our copy of the object making the callers' state invalid (same reference)
        private List<AccountingEntry> _accountingEntries;
        private List<IAccountingEvent> _secondaryEvents;
        /// <summary>
        /// AdjustsEvent, ReplacedByEvent and SecondaryEvents live only on this wrapper. They are
        /// not written into the state by GetState.
        /// </summary>
        private IAccountingEvent _adjustsEvent;

        protected AccountingEvent(AccountingEventType eventType)
        {
            _eventType = eventType;
            _state = new Infrastructure.Domain.AccountingEvent();
            // Runs LoadState on a fresh record, so EventInfo and the entry list are never null
            // after construction.
            LoadState(_state);
        }

        /// <summary>
        /// Replaces the wrapped record and always overwrites its EventType with this class's type,
        /// whatever was stored. The entries are cloned, so edits made through this event do not
        /// reach objects the caller still holds.
        /// </summary>
        public void LoadState(Infrastructure.Domain.AccountingEvent state)
        {
            _state = state;
            _state.EventType = (short)_eventType;
            UnpackEventData(_state.EventData);

            // Create deep copies of the objects
            _accountingEntries = new List<AccountingEntry>();
            if (_state.AccountingEntries != null)
            {
                _accountingEntries.AddRange(
                    _state.AccountingEntries.Select(
                        ae => ae.DeepClone()));
            }

            // Secondary events are created once and kept across later LoadState calls; reloading
            // state does not clear them.
            if (_secondaryEvents == null)
            {
                _secondaryEvents = new List<IAccountingEvent>();
            }
        }

        public TEventInfo EventInfo { get; set; }

        public long AccountingEventID { get { return _state.AccountingEventID; } }

        public byte[] Timestamp { get { return _state.Timestamp; } }

        public short EventType { get { return _state.EventType; } }

        public Guid EventGuid
        {
            get { return _state.EventGuid; }
            set { _state.EventGuid = value; }
        }

        public DateTime EventTime
        {
            get { return _state.EventTime; }
            set { _state.EventTime = value; }
        }

        public short EventStatus
        {
            get { return _state.EventStatus; }
            set { _state.EventStatus = value; }
        }
        
        public string Description
        {
            get { return _state.Description; }
            set { _state.Description = value; }
        }

        public string Memo
        {
            get { return _state.Memo; }
            set { _state.Memo = value; }
        }

        public IAccountingEvent ReplacedByEvent { get; set; }

        public IList<AccountingEntry> AccountingEntries { get { return _accountingEntries; } }

        public IList<IAccountingEvent> SecondaryEvents { get { return _secondaryEvents; } }

        public IAccountingEvent AdjustsEvent
        {
            get { return _adjustsEvent; }
            set { _adjustsEvent = value; }
        }

        public bool SetsDates
        {
            get { return _state.SetsDates; }
            set { _state.SetsDates = value; }
        }

        protected virtual string PackEventData()
        {
            return SerializationUtils.ToJson(EventInfo);
        }

        protected virtual void UnpackEventData(string eventData)
        {
            // Null or empty data gives a default TEventInfo instead of failing.
            if (string.IsNullOrEmpty(eventData))
            {
                EventInfo = new TEventInfo();
                return;
            }

            // Text starting with "{" is read as JSON. Anything else goes through the older
            // GetObject format, so records saved in either form still load.
            if (eventData.StartsWith("{"))
            {
                EventInfo = SerializationUtils.FromJson<TEventInfo>(eventData);
            }
            else
            {
                EventInfo = SerializationUtils.GetObject<TEventInfo>(eventData);
            }
        }

        /// <summary>
        /// Identifies if this accounting event is a transient event, i.e. the state is generated an no changes
        /// should be logged, persisted or saved. Normally this is false.
        /// </summary>
        public virtual bool IsTransient { get { return false; } }

        protected virtual Version Version
        {
            get
            {
                if (!String.IsNullOrEmpty(_state.EventVersion))
                {
                    return new Version(_state.EventVersion);
                }

                // A missing version reads as Version(), which is 0.0.
                return new Version();
            }
        }

        /// <summary>
        /// Writes EventInfo and the version into the record and returns it. Only entries with
        /// AccountingEntryID 0, meaning not yet saved, are appended. Unsaved entries already in
        /// the record are removed first, so a second call before saving does not duplicate them.
        /// </summary>
        public Infrastructure.Domain.AccountingEvent GetState()
        {
            _state.EventData = PackEventData();
            _state.EventVersion = Version.ToString();
            foreach (var ae in _state.AccountingEntries.Where(ae => ae.AccountingEntryID == 0).ToList())
            {
                _state.AccountingEntries.Remove(ae);
            }
            _state.AccountingEntries.AddRange(
                AccountingEntries.Where(ae => ae.AccountingEntryID == 0));
            return _state;
        }
    }
}
