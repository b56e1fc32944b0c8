namespace CMS.Diary.Calendar.Shared
{
    using System;

    using CMS.Business.DataDriven;
    using CMS.Business.Security.Shared;
    using CMS.Business.Util;

    /// <summary>
    /// Base class for diary calendars.
    /// </summary>
    [Serializable]
    public abstract class DiaryCalendarBase : IDiaryCalendarBase
    {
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
                // Both constructor and setters call this, so stored dates are UTC whichever path
                // sets them.
                return DateTimeUtil.ToUtcDT(dateTime);
            }

            // unspecified so can be either local or utc - asuming local
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                // An Unspecified value is treated as local before conversion; a UTC value passed
                // without its kind is shifted by the local offset.
                return DateTimeUtil.ToUtcDT(DateTimeUtil.AsLocalDt(dateTime));
            }

            // utc so right as is
            return dateTime;
        }
        /// <summary>
        /// Calendar ID.
        /// </summary>
        private int _id = -1;

        /// <summary>
        /// Calendar name.
        /// </summary>
        private string _name = string.Empty;

        /// <summary>
        /// User Id of owner.
        /// </summary>
        private int _ownerId = -1;

        /// <summary>
        /// User Id of calendar creator.
        /// </summary>
        private int _creatorId = -1;

        /// <summary>
        /// User Id of last user to modify calendar.
        /// </summary>
        private int _lastModifiedById = -1;

        /// <summary>
        /// Creation date of the calendar.
        /// </summary>
        private DateTime _createdDate = DateTime.MinValue;

        /// <summary>
        /// Last modified date.
        /// </summary>
        private DateTime _modifiedDate = DateTime.MinValue;

        /// <summary>
        /// The default color.
        /// </summary>
        private int _defaultColor = 0;

        /// <summary>
        /// The default user id of the calendar.
        /// </summary>
        private int _defaultUserId = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryCalendarBase"/> class.
        /// Default constructor.
        /// </summary>
        public DiaryCalendarBase()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="DiaryCalendarBase"/> class.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="name">The name.</param>
        /// <param name="ownerId">The user id of the owner of the calendar.</param>
        /// <param name="creatorId">The user id of the creator of the calendar.</param>
        /// <param name="createdDate">Date and time that the calendar was created.</param>
        /// <param name="modifiedDate">Date and time that the calendar was modified for the last time.</param>
        /// <param name="isPublic">If true, all user has read access to calendar.</param>
        /// <param name="deleted">If true, calendar is deleted.</param>
        public DiaryCalendarBase(int id, string name, int ownerId, int creatorId, DateTime createdDate, DateTime modifiedDate, bool isPublic, bool deleted, int defaultColor, int defaultUserId)
        {
            this.ID = id;
            this.Name = name;
            this.OwnerId = ownerId;
            this.CreatorId = creatorId;
            // The value is converted here and again by the setter; the second pass sees a UTC kind
            // and leaves it unchanged.
            this.CreatedDate = SetUtcValue(createdDate);
            this.ModifiedDate = SetUtcValue(modifiedDate);
            this.IsPublic = isPublic;
            // Deleted has a private setter, so this constructor is the only way to set it from
            // outside this base class.
            this.Deleted = deleted;
            this.DefaultColor = defaultColor;
            this.DefaultUserId = defaultUserId;
        }

        #region IDiaryCalendarBase Members

        /// <summary>
        /// Gets or sets calendar id.
        /// </summary>
        public int ID
        {
            get
            {
                return this._id;
            }

            set
            {
                this._id = value;
            }
        }

        /// <summary>
        /// Gets or sets calendar name.
        /// </summary>
        public string Name
        {
            get
            {
                return this._name;
            }

            set
            {
                // The limit is 100 unless the calendar model's name attribute gives a size. The
                // model cache is read on every write, so it must be reachable wherever calendars
                // are built.
                int maxLength = 100;
                var modelManager = DDMdlCache.Instance;
                var model = modelManager.GetModel(CalendarConstants.ModelId);
                if (model != null)
                {
                    var nameAtt = EntityUtil.GetAttribute(KnownEntityAttributeRoles.NAME, model, false);
                    if (nameAtt != null && !string.IsNullOrEmpty(nameAtt.SqlSize))
                    {
                        // A SqlSize that is not a number leaves the default limit in place.
                        int parsedSize;
                        if (int.TryParse(nameAtt.SqlSize, out parsedSize))
                        {
                            maxLength = parsedSize;
                        }
                    }
                }
                // Null is accepted; only length is checked. Example: a SqlSize of "50" makes a 51
                // character name throw.
                if (value != null && value.Length > maxLength)
                {
                    throw new ArgumentException("The maximum name size is " + maxLength);
                }

                this._name = value;
            }
        }

        /// <summary>
        /// Gets or sets user id of owner.
        /// </summary>
        public int OwnerId
        {
            get
            {
                return this._ownerId;
            }

            set
            {
                this._ownerId = value;
            }
        }

        /// <summary>
        /// Gets or sets user id of calendar creator.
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
        /// Gets or sets user id of last user to modify calendar.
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
        /// Gets or sets creation date of the calendar.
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
        /// Gets or sets last modified date.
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
        /// Gets or sets a value indicating whether public.
        /// </summary>
        public bool IsPublic { get; set; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="DiaryCalendar"/> is deleted.
        /// </summary>
        public bool Deleted { get; private set; }

        /// <summary>
        /// Gets or sets the default color.
        /// </summary>
        /// <value>The default color.</value>
        public int DefaultColor
        {
            get
            {
                return _defaultColor;
            }
            set
            {
                _defaultColor = value;
            }
        }

        /// <summary>
        /// Gets or sets the default user id.
        /// </summary>
        /// <value>The default user id.</value>
        public int DefaultUserId
        {
            get
            {
                return _defaultUserId;
            }
            set
            {
                _defaultUserId = value;
            }
        }

        /// <summary>
        /// Gets name of calendar.
        /// </summary>
        /// <returns>
        /// Name of calendar.
        /// </returns>
        public override string ToString()
        {
            // Returns null when the name was set to null.
            return Name;
        }

        #endregion
    }
}
