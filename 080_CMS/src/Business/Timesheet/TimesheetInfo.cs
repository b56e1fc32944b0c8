#pragma warning disable 1591

using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Timesheet;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.Timesheet
{
    #region TimesheetInfo Class

    /// <summary>
    /// A concrete IInfoObject that represents information and state regarding an instance 
    /// of CMS.Businesss.Timesheet
    /// </summary>
    [Serializable]
    public class TimesheetInfo : ADataDrivenInfo, ITimesheetInfo
    {
        #region private memebers
        /// <summary>
        /// MinValue and -1 mark "not yet loaded" until InfoReader fills these in.
        /// </summary>
        private DateTime _modified = DateTime.MinValue;
        private DateTime _created = DateTime.MinValue;
        private int _createdByUser = -1;
        private string modelId = "oe.timesheet";

        #endregion

        #region Ctor


        /// <summary>
        /// Initializes a new instance of the <see cref="TimesheetInfo"/> class.
        /// </summary>
        /// <param name="ddModel">DD Model</param>
        /// <param name="setDefaults">if set to <c>true</c> [set defaults].</param>
        public TimesheetInfo(IDataDrivenTimesheetModel ddModel, bool setDefaults = true) : base(ddModel, setDefaults, false) 
        {
            // Field initializers run before the base constructor. Until this line, ModelId reports
            // "oe.timesheet" rather than the model's ID.
            modelId = ddModel.ID;
        }

        #endregion
        #region Properties
        /// <summary>
        /// Gets or sets the start date of the timesheet.
        /// </summary>
        /// <value>The date created.</value>
        public DateTime StartDate
        {
            // Unboxing throws if no start date has been stored. The setter converts to UTC, and
            // the getter returns the stored value unchanged.
            get { return (DateTime)GetValue(TimesheetAttributeRoles.START_DATE); }
            set { SetValue(TimesheetAttributeRoles.START_DATE, DateTimeUtil.ToUtcDT(value)); }
        }
        /// <summary>
        /// Gets or sets the end date of the timesheet.
        /// </summary>
        /// <value>The end date of the timesheet.</value>
        public DateTime EndDate
        {
            get { return (DateTime)GetValue(TimesheetAttributeRoles.END_DATE); }
            set { SetValue(TimesheetAttributeRoles.END_DATE, DateTimeUtil.ToUtcDT(value)); }
        }
        /// <summary>
        /// The modified date
        /// </summary>
        public DateTime Modified
        {
            get { return _modified; }
            set { _modified = value; }
        }
        /// <summary>
        /// The created
        /// </summary>
        public DateTime Created
        {
            get { return _created; }
            set { _created = value; }
        }
        /// <summary>
        /// The created by user
        /// </summary>
        public int CreatedByUser
        {
            get { return _createdByUser; }
            set { _createdByUser = value; }
        }


        /// <summary>
        /// The identifier of the underling DataDrivenModel for this Timesheet
        /// </summary>
        /// <value>The model unique identifier.</value>
        public override string ModelId 
        {
          get {
            return modelId;
          }

        }
        public string Subject
        {
            get { return GetValue(TimesheetAttributeRoles.SUBJECT) as string; }
            set { SetValue(TimesheetAttributeRoles.SUBJECT, value); }
        }

        public string MessageBody
        {
            get { return GetValue(TimesheetAttributeRoles.MESSAGE_BODY) as string; }
            set { SetValue(TimesheetAttributeRoles.MESSAGE_BODY, value); }
        }

        public IUserInfo User
        {
            get { return GetValue(TimesheetAttributeRoles.USER) as IUserInfo; }
            set { SetValue(TimesheetAttributeRoles.USER, value); }
        }

        public ICaseInfoDescriptor Case
        {
            get { return GetValue(TimesheetAttributeRoles.CASE) as ICaseInfoDescriptor; }
            set { SetValue(TimesheetAttributeRoles.CASE, value); }
        }

        public bool Confirmed
        {
            get
            {
                // Reading a missing flag stores false first, so a getter call changes the
                // attribute values.
                if (GetValue(TimesheetAttributeRoles.CONFIRMED) == null)
                {
                    SetValue(TimesheetAttributeRoles.CONFIRMED, false);
                }
                return (bool)GetValue(TimesheetAttributeRoles.CONFIRMED);
            }
            set { SetValue(TimesheetAttributeRoles.CONFIRMED, value); }
        }

        public bool Converted
        {
            get
            {
                if (GetValue(TimesheetAttributeRoles.CONVERTED) == null)
                {
                    SetValue(TimesheetAttributeRoles.CONVERTED, false);
                }
                return (bool)GetValue(TimesheetAttributeRoles.CONVERTED);
            }
            set { SetValue(TimesheetAttributeRoles.CONVERTED, value); }
        }


        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public override string Name
        {
            get
            {
                return Subject;
            }
            set
            {
                // Writes both Subject and base.Name, while the getter reads only Subject.
                base.Name = Subject = value;
            }
        }
        /// <summary>
        /// Formats a data driven timesheet to a string representation.
        /// </summary>
        /// <value>The summary text.</value>
        public string SummaryText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // The client is looked up only when the case carries a valid client id. Example:
                // "ClientA - CaseB : 90.00 minutes". With no case, the text is just "90.00
                // minutes".
                if (Case != null && Case.ClientId != InfoBase.INVALID_ID) 
                {
                    IClientInfoDescriptor client = CMS.Business.Client.ClientMgmtSession.Session.GetClientDescriptor(Case.ClientId);
                    sb.Append(client.Name);
                    sb.Append(" - ");
                }
                if (Case != null)
                {
                    sb.Append(Case.Name);
                    sb.Append(" : ");
                }
                // No format provider is given, so the decimal separator follows the current
                // culture.
                sb.Append(string.Format("{0:0.00}", Duration.TotalMinutes));
                sb.Append(" minutes");

                return sb.ToString();
            }
        }

        /// <summary>
        /// Gets the duration of the timesheet.
        /// </summary>
        /// <value>The duration.</value>
        public TimeSpan Duration
        {
            get
            {
                // Raw tick difference, so DateTimeKind is not considered. Start 09:00 and end
                // 10:30 gives 90 minutes. If EndDate is before StartDate, the result is negative.
                return new TimeSpan(EndDate.Ticks - StartDate.Ticks);
            }
        }
        #endregion
        public override ConcurrentDictionary<string, object> InfoReader
        {
            set
            {
                // Keys take the form "<SqlName>.<column>". Each cast throws if the column is
                // absent or holds a different type. Created and modified arrive as decimals. The
                // base reader is given the values only after these fields are set.
                this.ID = (int)value[string.Format("{0}.{1}", Model.SqlName, "id")];
                this.CreatedByUser = (int)value[string.Format("{0}.{1}", Model.SqlName, "createdbyuser")];
                this.Created = DateTimeUtil.ToDateTime((decimal)value[string.Format("{0}.{1}", Model.SqlName, "created")]);

                this.Modified = DateTimeUtil.ToDateTime((decimal)value[string.Format("{0}.{1}", Model.SqlName, "modified")]);
                base.InfoReader = value;
            }
        }
    }

    #endregion

    #region TimesheetComparer Class
    /// <summary>
    /// Comparer of timesheet entries (used to sort them by startDate)
    /// </summary>
    public class TimesheetComparer : System.Collections.IComparer
    {

        #region IComparer Members
        /// <summary>
        /// Compares the specified x.
        /// </summary>
        /// <param name="x">The x.</param>
        /// <param name="y">The y.</param>
        /// <returns></returns>
        public int Compare(object x, object y)
        {
            ITimesheetInfo timesheetX = x as ITimesheetInfo;
            ITimesheetInfo timesheetY = y as ITimesheetInfo;
            // Nulls, including objects that are not ITimesheetInfo, sort before all timesheets.
            // Equal start dates return 0, and this comparer imposes no further order.
            if (timesheetX == null && timesheetY == null)
                return 0;
            if (timesheetX == null)
                return -1;
            if (timesheetY == null)
                return 1;
            if (timesheetX.StartDate.Ticks < timesheetY.StartDate.Ticks)
                return -1;
            if (timesheetX.StartDate.Ticks > timesheetY.StartDate.Ticks)
                return 1;
            return 0;
        }
        #endregion
    }
    #endregion

    #region TimesheetIterator CLASS
    /// <summary>
    /// Iterates a list of timesheets
    /// </summary>
    public class TimesheetIterator : IteratorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TimesheetIterator"/> class.
        /// </summary>
        /// <param name="objects">The objects.</param>
        public TimesheetIterator(System.Collections.ArrayList objects)
            : base(objects)
        {
        }
    }
    #endregion
}

#pragma warning restore 1591
