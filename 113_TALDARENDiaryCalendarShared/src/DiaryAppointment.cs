namespace CMS.Diary.Calendar.Shared
{
    using System;
    using System.Collections.Generic;

    using CMS.Business;
    using CMS.Business.DataDriven;
    using CMS.Business.FollowUp;
    using CMS.Business.Security.Shared;
    using CMS.Business.Util;

    /// <summary>
    /// Class containing appointment information.
    /// </summary>
    [Serializable]
    public class DiaryAppointment : FollowUpInfoBase, IDiaryAppointment
    {
        /// <summary>
        /// Location of the appointment.
        /// </summary>
        private string _location = string.Empty;

        /// <summary>
        /// Calendar Id.
        /// </summary>
        private int _calendarId = -1;

        /// <summary>
        /// Guests for this appointment.
        /// </summary>
        private List<AppointmentGuest> _guests = new List<AppointmentGuest>();

        /// <summary>
        /// Appointment subject.
        /// </summary>
        private string _subject = string.Empty;

        /// <summary>
        /// Appointment message.
        /// </summary>
        private string _message = string.Empty;

        /// <summary>
        /// Start date of the appointment.
        /// </summary>
        private DateTime _startDate = DateTime.MinValue;

        /// <summary>
        /// End date of the appointment.
        /// </summary>
        private DateTime _endDate = DateTime.MinValue;

        /// <summary>
        /// Appointment sender id.
        /// </summary>
        private int _creatorId = -1;

        /// <summary>
        /// Appointment last changed by id.
        /// </summary>
        private int _lastModifiedById = -1;

        /// <summary>
        /// Appointment created date.
        /// </summary>
        private DateTime _createdDate = DateTime.MinValue;

        /// <summary>
        /// Appointment modified date.
        /// </summary>
        private DateTime _modifiedDate = DateTime.MinValue;

        /// <summary>
        /// The attachments.
        /// </summary>
        private List<IDDInfoDescriptor> _attachments = new List<IDDInfoDescriptor>();

        /// <summary>
        /// Recurrence index.
        /// </summary>
        private int _recurrenceExceptionIndex = -1;

        /// Appointment Id this appointment is based on.
        private int _recurrenceParentId = -1;

        /// <summary>
        /// Link id to database guests.
        /// </summary>
        private int _guestLinkId = -1;

        /// <summary>
        /// All day event.
        /// </summary>
        private bool _allDay = false;

        /// <summary>
        /// The timezone.
        /// </summary>
        private TimeZoneInfo _timezone = TimeZoneInfo.Local;

        /// <summary>
        /// The SMS Reminder.
        /// </summary>
        private int _smsReminderId = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryAppointment"/> class.
        /// </summary>
        public DiaryAppointment() : base(-1, string.Empty)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryAppointment"/> class.
        /// </summary>
        /// <param name="builder">The builder.</param>
        public DiaryAppointment(Builder builder)
            : base(builder.ID, builder.Subject)
        {
            // Builder values are copied through the property setters, so subject and message
            // length checks run here and dates are converted to UTC. A builder subject over 100
            // characters throws from this constructor.
            this.ID = builder.ID;
            this.CalendarId = builder.CalendarId;
            // Setting Subject directly leaves the base Name as passed to the base constructor;
            // both come from builder.Subject, so they agree.
            this.Subject = builder.Subject;
            this.Location = builder.Location;
            this.Message = builder.Message;
            // Builder dates left unset are DateTime.MinValue with Unspecified kind, so they go
            // through the local-to-UTC conversion.
            this.StartDate = builder.StartDate;
            this.EndDate = builder.EndDate;
            this.RecurrencePattern = builder.RecurrencePattern;
            this.RecurrenceExceptionIndex = builder.RecurrenceExceptionIndex;
            this.RecurrenceParentId = builder.RecurrenceParentId;
            this.Deleted = builder.Deleted;
            this.CreatedDate = builder.CreatedDate;
            this.ModifiedDate = builder.ModifiedDate;
            this.CreatorId = builder.CreatorId;
            this.LastModifiedById = builder.LastModifiedId;
            // The guest and attachment lists are shared with the builder, not copied. Guests
            // become an empty list and attachments stay null when the builder never set them.
            this.Guests = builder.Guests ?? new List<AppointmentGuest>();
            this.GuestLinkId = builder.GuestLinkId;
            this.GuestsCanModify = builder.GuestsCanModify;
            this.GuestsCanInviteOthers = builder.GuestsCanInviteOthers;
            this.GuestsCanSeeInviteList = builder.GuestsCanSeeInviteList;
            // TimeZone and SMSReminderId are not taken from the builder, so these keep their
            // field defaults.
            this.AllDay = builder.AllDay;
            this.Attachments = builder.Attachments;
        }

        /// <summary>
        /// Determine the UTC value to set based on what kind of DateTime is passed in
        /// </summary>
        /// <param name="dateTime">Datetime value</param>
        /// <returns>UTC date for datetime value.</returns>
        private DateTime SetUtcValue(DateTime dateTime)
        {
            // local kind, convert message to utc
            if (dateTime.Kind == DateTimeKind.Local)
            {
                // Every date stored by this class goes through here, so getters always return UTC,
                // or the Kind that DateTimeUtil returns.
                return DateTimeUtil.ToUtcDT(dateTime);
            }

            // unspecified so can be either local or utc - asuming local
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                // A value with no kind is taken as local time, so an Unspecified value that was
                // really UTC gets shifted by the local offset.
                return DateTimeUtil.ToUtcDT(DateTimeUtil.AsLocalDt(dateTime));
            }

            // utc so right as is
            return dateTime;
        }

        #region IDiaryAppointment Members

        /// <summary>
        /// Gets or sets the name.
        /// Overriding to make sure Name and Subject properties are the same
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                return this.Subject;
            }

            set
            {
                // Name and Subject must stay equal, so a write to either name goes to both the
                // base Name and Subject.
                var input = value;
                var privateInput = input;
                base.Name = input;
                // The Subject length rule applies here too; the base Name is already set when this
                // throws on a subject over 100 characters, so the two can differ after the
                // exception.
                this.Subject = privateInput;
            }
        }

        /// <summary>
        /// Gets or sets location of the appointment.
        /// </summary>
        public string Location
        {
            get
            {
                return this._location;
            }

            set
            {
                this._location = value;
            }
        }

        /// <summary>
        /// Gets the model id of this associated <see cref="TALDAREN.Business.DataDriven.IDataDrivenInfo"/>.
        /// </summary>
        public override string ModelId
        {
            get
            {
                return AppointmentModel.ModelID;
            }
        }

        /// <summary>
        /// Gets or sets calendar id.
        /// </summary>
        public int CalendarId
        {
            get
            {
                return this._calendarId;
            }

            set
            {
                this._calendarId = value;
            }
        }

        /// <summary>
        /// Gets or sets guests for this appointment.
        /// </summary>
        public List<AppointmentGuest> Guests
        {
            get
            {
                // The live list is returned, so callers that add or remove guests change this
                // appointment directly.
                return this._guests;
            }

            set
            {
                this._guests = value;
            }
        }

        /// <summary>
        /// Method for removing a guest, if the guest exists.
        /// </summary>
        /// <param name="userId">
        /// The user Id.
        /// </param>
        public void RemoveGuest(int userId)
        {
            // The loop runs backwards so RemoveAt does not shift entries that have not been
            // checked yet, and every guest with that user id is removed, not just the first. An
            // unknown id does nothing.
            for (int i = this.Guests.Count - 1; i >= 0; i--)
            {
                if (this.Guests[i].UserId == userId)
                {
                    this.Guests.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Gets or sets appointment subject.
        /// </summary>
        public string Subject
        {
            get
            {
                return this._subject;
            }

            set
            {
                // Null is accepted and stored as is; only length over 100 is rejected. Example: a
                // 101 character subject throws and the old value stays.
                if (value != null && value.Length > AppointmentConstants.SubjectSize)
                {
                    throw new ArgumentException("The maximum subject size is " + AppointmentConstants.SubjectSize);
                }

                this._subject = value;
            }
        }

        /// <summary>
        /// Gets or sets appointment message.
        /// </summary>
        public string Message
        {
            get
            {
                return this._message;
            }

            set
            {
                // Null is accepted; a message over 3000 characters throws and the previous value
                // is kept.
                if (value != null && value.Length > AppointmentConstants.MessageSize)
                {
                    throw new ArgumentException("The maximum message size is " + AppointmentConstants.MessageSize);
                }

                this._message = value;
            }
        }

        /// <summary>
        /// Gets or sets start date of the appointment.
        /// </summary>
        public DateTime StartDate
        {
            get
            {
                return this._startDate;
            }

            set
            {
                // The stored start is always converted to UTC, so reading it back may give a
                // different clock time than the one written.
                this._startDate = this.SetUtcValue(value);
            }
        }

        /// <summary>
        /// Gets or sets the date for when the appointment ends.
        /// </summary>
        public DateTime EndDate
        {
            get
            {
                return this._endDate;
            }

            set
            {
                this._endDate = this.SetUtcValue(value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DiaryAppointment"/> is deleted.
        /// </summary>
        public bool Deleted { get; set; }

        /// <summary>
        /// Gets or sets appointment sender id.
        /// </summary>
        public int CreatorId
        {
            get
            {
                return this._creatorId;
            }

            set
            {
                this._creatorId = value;
            }
        }

        /// <summary>
        /// Gets or sets appointment last changed by id.
        /// </summary>
        public int LastModifiedById
        {
            get
            {
                return this._lastModifiedById;
            }

            set
            {
                this._lastModifiedById = value;
            }
        }

        /// <summary>
        /// Gets or sets date that the appointment was created.
        /// </summary>
        public DateTime CreatedDate
        {
            get
            {
                return this._createdDate;
            }

            set
            {
                this._createdDate = this.SetUtcValue(value);
            }
        }

        /// <summary>
        /// Gets or sets date that the appointment was last modified.
        /// </summary>
        public DateTime ModifiedDate
        {
            get
            {
                return this._modifiedDate;
            }

            set
            {
                this._modifiedDate = this.SetUtcValue(value);
            }
        }

        /// <summary>
        /// Gets or sets attachments.
        /// </summary>
        public List<IDDInfoDescriptor> Attachments
        {
            get
            {
                return this._attachments;
            }

            set
            {
                this._attachments = value;
            }
        }

        /// <summary>
        /// Gets or sets recurrence pattern information.
        /// </summary>
        public IDiaryRecurrence RecurrencePattern { get; set; }

        /// <summary>
        /// Gets or sets recurrence index.
        /// </summary>
        public int RecurrenceExceptionIndex
        {
            get
            {
                return this._recurrenceExceptionIndex;
            }

            set
            {
                this._recurrenceExceptionIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets Appointment Id this appointment is based on.
        /// </summary>
        public int RecurrenceParentId
        {
            get
            {
                return this._recurrenceParentId;
            }

            set
            {
                this._recurrenceParentId = value;
            }
        }

        /// <summary>
        /// Gets or sets link id to database guests.
        /// </summary>
        public int GuestLinkId
        {
            get
            {
                return this._guestLinkId;
            }

            set
            {
                this._guestLinkId = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether appointment is all day event.
        /// </summary>
        public bool AllDay
        {
            get
            {
                return this._allDay;
            }

            set
            {
                this._allDay = value;
            }
        }

        /// <summary>
        /// Gets or sets the timezone.
        /// </summary>
        public TimeZoneInfo TimeZone
        {
            get
            {
                return this._timezone;
            }

            set
            {
                this._timezone = value;
            }
        }


        /// <summary>
        /// Gets or sets the SMS reminder id.
        /// </summary>
        public int SMSReminderId
        {
            get { return this._smsReminderId; }
            set { this._smsReminderId = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether guests can modify. 
        /// </summary>
        public bool GuestsCanModify { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether guests can see invite list. 
        /// </summary>
        public bool GuestsCanSeeInviteList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether guests can invite others. 
        /// </summary>
        public bool GuestsCanInviteOthers { get; set;  }

        #endregion

        #region ICloneable Members

        /// <summary>
        /// Creates a deep clone of this appointment.
        /// </summary>
        /// <returns>The clone.</returns>
        public object Clone()
        {
            // The clone is filled through the interface setters, so dates go through the UTC
            // conversion again; they are already UTC, so they pass through unchanged.
            IDiaryAppointment clone = new DiaryAppointment();
            // Internal data holder data
            clone.AllDay = this.AllDay;
            // A new list is made, but the descriptors in it are the same objects as in the
            // original.
            clone.Attachments = new List<IDDInfoDescriptor>(this.Attachments);
            clone.CalendarId = this.CalendarId;
            clone.CreatedDate = this.CreatedDate;
            clone.CreatorId = this.CreatorId;
            clone.Deleted = this.Deleted;
            clone.EndDate = this.EndDate;
            clone.GuestLinkId = this.GuestLinkId;
            // The guest list is a new list holding the same guest objects, so changing a guest's
            // own fields affects both appointments.
            clone.Guests = new List<AppointmentGuest>(this.Guests);
            clone.GuestsCanInviteOthers = this.GuestsCanInviteOthers;
            clone.GuestsCanModify = this.GuestsCanModify;
            clone.GuestsCanSeeInviteList = this.GuestsCanSeeInviteList;
            clone.ID = this.ID;
            clone.LastModifiedById = this.LastModifiedById;
            clone.Location = this.Location;
            clone.Message = this.Message;
            clone.ModifiedDate = this.ModifiedDate;
            clone.RecurrenceExceptionIndex = this.RecurrenceExceptionIndex;
            clone.RecurrenceParentId = this.RecurrenceParentId;
            // The recurrence pattern is cloned through its own Clone method; a null pattern stays
            // null.
            clone.RecurrencePattern = this.RecurrencePattern != null ? this.RecurrencePattern.Clone() as IDiaryRecurrence : null;
            clone.StartDate = this.StartDate;
            clone.Subject = this.Subject;
            clone.SMSReminderId = this.SMSReminderId;
            // The TimeZoneInfo reference is shared between the original and the clone.
            clone.TimeZone = this.TimeZone;

            ((DiaryAppointment)clone).CopyFollowUp(this);

            return clone;
        }
        #endregion

        /// <summary>
        /// Builder class for DiaryAppointment
        /// </summary>
        public class Builder
        {
            /// <summary>
            /// Gets the ID.
            /// </summary>
            /// <value>
            /// The ID.
            /// </value>
            public int ID { get; private set; }

            /// <summary>
            /// Gets the calendar id.
            /// </summary>
            /// <value>
            /// The calendar id.
            /// </value>
            public int CalendarId { get; private set; }

            /// <summary>
            /// Gets the location.
            /// </summary>
            /// <value>
            /// The location.
            /// </value>
            public string Location { get; private set; }

            /// <summary>
            /// Gets the subject.
            /// </summary>
            /// <value>
            /// The subject.
            /// </value>
            public string Subject { get; private set; }

            /// <summary>
            /// Gets the message.
            /// </summary>
            /// <value>
            /// The message.
            /// </value>
            public string Message { get; private set; }
      
            /// <summary>
            /// Gets the start date.
            /// </summary>
            /// <value>
            /// The start date.
            /// </value>
            public DateTime StartDate { get; set; }

            /// <summary>
            /// Gets the end date.
            /// </summary>
            /// <value>
            /// The end date.
            /// </value>
            public DateTime EndDate { get; private set; }

            /// <summary>
            /// Gets the deleted.
            /// </summary>
            /// <value>
            /// The deleted.
            /// </value>
            public bool Deleted { get; private set; }

            /// <summary>
            /// Backing field for creator id.
            /// </summary>
            private int _creatorId = -1;

            /// <summary>
            /// Gets the creator id.
            /// </summary>
            /// <value>
            /// The creator id.
            /// </value>
            public int CreatorId
            {
                get { return _creatorId; }
                private set { _creatorId = value; }
            }

            /// <summary>
            /// Backing field for last modified by id.
            /// </summary>
            private int _lastModifiedId = -1;

            /// <summary>
            /// Gets the last modified id.
            /// </summary>
            /// <value>
            /// The last modified id.
            /// </value>
            public int LastModifiedId
            {
                get { return _lastModifiedId; }
                private set { _lastModifiedId = value; }
            }

            /// <summary>
            /// Gets the created date.
            /// </summary>
            /// <value>
            /// The created date.
            /// </value>
            public DateTime CreatedDate { get; private set; }

            /// <summary>
            /// Gets the modified date.
            /// </summary>
            /// <value>
            /// The modified date.
            /// </value>
            public DateTime ModifiedDate { get; private set; }

            /// <summary>
            /// Gets the attachments.
            /// </summary>
            /// <value>
            /// The attachments.
            /// </value>
            public List<IDDInfoDescriptor> Attachments { get; private set; }

            /// <summary>
            /// Gets the recurrence pattern.
            /// </summary>
            /// <value>
            /// The recurrence pattern.
            /// </value>
            public IDiaryRecurrence RecurrencePattern { get; private set; }

            /// <summary>
            /// Gets the recurrence exception index.
            /// </summary>
            /// <value>
            /// The recurrence exception index.
            /// </value>
            public int RecurrenceExceptionIndex { get; private set; }

            /// <summary>
            /// Gets the recurrence parent id.
            /// </summary>
            /// <value>
            /// The recurrence parent id.
            /// </value>
            public int RecurrenceParentId { get; private set; }

            /// <summary>
            /// Gets the guests.
            /// </summary>
            /// <value>
            /// The guests.
            /// </value>
            public List<AppointmentGuest> Guests { get; private set; }

            /// <summary>
            /// Gets the guest link id.
            /// </summary>
            /// <value>
            /// The guest link id.
            /// </value>
            public int GuestLinkId { get; private set; }

            /// <summary>
            /// Gets or sets a value indicating whether [all day].
            /// </summary>
            /// <value>
            ///   <c>true</c> if [all day]; otherwise, <c>false</c>.
            /// </value>
            public bool AllDay { get; set; }

            /// <summary>
            /// Gets a value indicating whether [guests can modify].
            /// </summary>
            /// <value>
            ///   <c>true</c> if [guests can modify]; otherwise, <c>false</c>.
            /// </value>
            public bool GuestsCanModify { get; private set; }

            /// <summary>
            /// Gets a value indicating whether [guests can see invite list].
            /// </summary>
            /// <value>
            ///   <c>true</c> if [guests can see invite list]; otherwise, <c>false</c>.
            /// </value>
            public bool GuestsCanSeeInviteList { get; private set; }

            /// <summary>
            /// Gets a value indicating whether [guests can invite others].
            /// </summary>
            /// <value>
            ///   <c>true</c> if [guests can invite others]; otherwise, <c>false</c>.
            /// </value>
            public bool GuestsCanInviteOthers { get; private set; }

            /// <summary>
            /// Sets the ID.
            /// </summary>
            /// <param name="id">The id.</param>
            /// <returns>The Builder</returns>
            public Builder SetID(int id)
            {
                ID = id;
                return this;
            }

            /// <summary>
            /// Sets the subject.
            /// </summary>
            /// <param name="subject">The subject.</param>
            /// <returns>The Builder</returns>
            public Builder SetSubject(string subject)
            {
                Subject = subject;
                return this;
            }

            /// <summary>
            /// Sets the location.
            /// </summary>
            /// <param name="location">The location.</param>
            /// <returns>The Builder</returns>
            public Builder SetLocation(string location)
            {
                Location = location;
                return this;
            }

            /// <summary>
            /// Sets the message.
            /// </summary>
            /// <param name="message">The message.</param>
            /// <returns>The Builder</returns>
            public Builder SetMessage(string message)
            {
                Message = message;
                return this;
            }

            /// <summary>
            /// Sets the calendar id.
            /// </summary>
            /// <param name="calendarId">The calendar id.</param>
            /// <returns>The Builder</returns>
            public Builder SetCalendarId(int calendarId)
            {
                CalendarId = calendarId;
                return this;
            }

            /// <summary>
            /// Sets the start date.
            /// </summary>
            /// <param name="startDate">The start date.</param>
            /// <returns>The Builder</returns>
            public Builder SetStartDate(DateTime startDate)
            {
                StartDate = startDate;
                return this;
            }

            /// <summary>
            /// Sets the end date.
            /// </summary>
            /// <param name="endDate">The end date.</param>
            /// <returns>The Builder</returns>
            public Builder SetEndDate(DateTime endDate)
            {
                EndDate = endDate;
                return this;
            }

            /// <summary>
            /// Sets the recurrence pattern.
            /// </summary>
            /// <param name="recurrencePattern">The recurrence pattern.</param>
            /// <returns>The Builder</returns>
            public Builder SetRecurrencePattern(IDiaryRecurrence recurrencePattern)
            {
                RecurrencePattern = recurrencePattern;
                return this;
            }

            /// <summary>
            /// Sets the recurrence exception index.
            /// </summary>
            /// <param name="recurrenceExceptionIndex">Index of the recurrence exception.</param>
            /// <returns>The Builder</returns>
            public Builder SetRecurrenceExceptionIndex(int recurrenceExceptionIndex)
            {
                RecurrenceExceptionIndex = recurrenceExceptionIndex;
                return this;
            }

            /// <summary>
            /// Sets the recurrence parent id.
            /// </summary>
            /// <param name="recurrenceParentId">The recurrence parent id.</param>
            /// <returns>The Builder</returns>
            public Builder SetRecurrenceParentId(int recurrenceParentId)
            {
                RecurrenceParentId = recurrenceParentId;
                return this;
            }

            /// <summary>
            /// Sets the deleted.
            /// </summary>
            /// <param name="deleted">if set to <c>true</c> [deleted].</param>
            /// <returns>The Builder</returns>
            public Builder SetDeleted(bool deleted)
            {
                Deleted = deleted;
                return this;
            }

            /// <summary>
            /// Sets the created date.
            /// </summary>
            /// <param name="createdDate">The created date.</param>
            /// <returns>The Builder</returns>
            public Builder SetCreatedDate(DateTime createdDate)
            {
                CreatedDate = createdDate;
                return this;
            }

            /// <summary>
            /// Sets the last modified date.
            /// </summary>
            /// <param name="lastModifiedDate">Last modified date.</param>
            /// <returns>The Builder</returns>
            public Builder SetLastModifiedDate(DateTime lastModifiedDate)
            {
                ModifiedDate = lastModifiedDate;
                return this;
            }

            /// <summary>
            /// Sets the creator id.
            /// </summary>
            /// <param name="creatorId">The creator id.</param>
            /// <returns>The Builder</returns>
            public Builder SetCreatorId(int creatorId)
            {
                CreatorId = creatorId;
                return this;
            }

            /// <summary>
            /// Sets the last modified id.
            /// </summary>
            /// <param name="lastModifiedId">The last modified id.</param>
            /// <returns>The Builder</returns>
            public Builder SetLastModifiedId(int lastModifiedId)
            {
                LastModifiedId = lastModifiedId;
                return this;
            }

            /// <summary>
            /// Sets the guests.
            /// </summary>
            /// <param name="guests">The guests.</param>
            /// <returns>The Builder</returns>
            public Builder SetGuests(List<AppointmentGuest> guests)
            {
                Guests = guests;
                return this;
            }

            /// <summary>
            /// Sets the guest link id.
            /// </summary>
            /// <param name="guestLinkId">The guest link id.</param>
            /// <returns>The Builder</returns>
            public Builder SetGuestLinkId(int guestLinkId)
            {
                GuestLinkId = guestLinkId;
                return this;
            }

            /// <summary>
            /// Sets the all day.
            /// </summary>
            /// <param name="allDay">if set to <c>true</c> [all day].</param>
            /// <returns>The Builder</returns>
            public Builder SetAllDay(bool allDay)
            {
                AllDay = allDay;
                return this;
            }

            /// <summary>
            /// Sets a value indicating whether [guests can invite others].
            /// </summary>
            /// <param name="guestsCanInviteOthers">if set to <c>true</c> [guests can invite others].</param>
            /// <returns>The Builder</returns>
            public Builder SetGuestsCanInviteOthers(bool guestsCanInviteOthers)
            {
                GuestsCanInviteOthers = guestsCanInviteOthers;
                return this;
            }

            /// <summary>
            /// Sets a value indicating whether [guests can see invite list].
            /// </summary>
            /// <param name="guestsCanSeeInviteList">if set to <c>true</c> [guests can see invite list].</param>
            /// <returns>The Builder</returns>
            public Builder SetGuestsCanSeeInviteList(bool guestsCanSeeInviteList)
            {
                GuestsCanSeeInviteList = guestsCanSeeInviteList;
                return this;
            }

            /// <summary>
            /// Sets a value indicating whether [guests can modify].
            /// </summary>
            /// <param name="guestsCanModify">if set to <c>true</c> [guests can modify].</param>
            /// <returns>The Builder</returns>
            public Builder SetGuestsCanModify(bool guestsCanModify)
            {
                GuestsCanModify = guestsCanModify;
                return this;
            }

            /// <summary>
            /// Sets the attachments.
            /// </summary>
            /// <param name="attachments">The attachments.</param>
            /// <returns>The Builder</returns>
            public Builder SetAttachments(List<IDDInfoDescriptor> attachments)
            {
                Attachments = attachments;
                return this;
            }

            /// <summary>
            /// Builds this instance.
            /// </summary>
            /// <returns>The built DiaryAppointment</returns>
            public DiaryAppointment Build()
            {
                // The appointment constructor validates subject and message length, so Build is
                // where an over-long value throws.
                return new DiaryAppointment(this);
            }
        }
    }
}
