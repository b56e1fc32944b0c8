/*
 * Describes when a diary entry falls due, as an interval plus a unit string, and converts it to a
 * DateTime. The unit string may hold several ';'-separated parts. An Attribute(...) part carries a
 * data-driven attribute name, a Condition(...) part carries a condition expression, and the other
 * parts name time units. GetDueTime skips the Attribute and Condition parts and applies the first
 * remaining unit to a start time. The static helpers take the start time from an attribute or tag
 * value, or evaluate the condition with BranchComparison against the workflow's text-replacement
 * values before computing the due time.
 */
using System;

using CMS.Business.Client;
using CMS.Business.Case;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using CMS.Business.Tag;
using CMS.Business.Tag.Language;
using CMS.Util;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Activities
{
    [Serializable]
    public class DiaryDueTime
    {
        /// <summary>
        /// The units offered for choice; the historic business-day name, Attribute and Condition
        /// are left out. Using the constants declared below is fine because const values are
        /// compile-time literals.
        /// </summary>
        public static readonly string[] UNITS = { MINUTE, HOUR, DAY, BUSINESSDAY, WEEK, MONTH, YEAR, NOW, ASK };
        public const string MINUTE = "Minute";
        public const string HOUR = "Hour";
        public const string DAY = "Day";
        public const string BUSINESSDAY = "Business Day";
        /// <summary>
        /// Treated the same as BUSINESSDAY by ToString, GetDueTime and IsValidUnit.
        /// </summary>
        public const string BUSINESSDAY_HISTORIC = "Day (Working Week)";
        public const string WEEK = "Week";
        public const string MONTH = "Month";
        public const string YEAR = "Year";
        public const string NOW = "Now";
        public const string ASK = "Ask";
        public const string ATTRIBUTE = "Attribute";
        public const string CONDITION = "Condition";

        private int interval = 0;
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        private string unit = string.Empty;
        public string Unit
        {
            get { return unit; }
            set { unit = value; }
        }

        public DiaryDueTime()
        {
        }

        public DiaryDueTime(int interval, string unit)
        {
            this.interval = interval;
            this.unit = unit;
        }

        public override bool Equals(object obj)
        {
            DiaryDueTime ddt = obj as DiaryDueTime;
            if (ddt == null)
                return false;

            // Units compare ignoring case, so "day" with interval 3 equals "Day" with interval 3.
            return string.Compare(Unit, ddt.Unit, true) == 0 && Interval.Equals(ddt.Interval);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        public override string ToString()
        {
            string u = string.Compare(unit, BUSINESSDAY_HISTORIC, true) == 0 ? BUSINESSDAY : unit;

            // Ask, Now, or any unit containing Attribute or Condition is shown as-is. The Ask/Now
            // test ignores case, but the Contains test does not.
            if (string.Compare(u, ASK, true) == 0 || string.Compare(u, NOW, true) == 0 ||
                u.Contains(ATTRIBUTE) || u.Contains(CONDITION))
                return u;

            // Example: 3 with "Day" gives "3 (Day)", while interval 0 with any other unit shows
            // "Ask".
            return interval == 0 ? ASK : String.Format("{0} ({1})", interval, u);
        }

        public static string DueAttribute(string units)
        {
            if (string.IsNullOrEmpty(units))
                return string.Empty;

            string[] us = units.Split(';');

            for (int i = 0; i < us.Length; i++)
            {
                // Example: "Day;Attribute(Due Date)" splits into "Day" and "Attribute(Due Date)".
                // The latter has length 19, so Substring(10, 8) gives "Due Date". The length test
                // rejects an empty "Attribute()", and the match is case-sensitive, so surrounding
                // spaces stop it.
                if (us[i].StartsWith(ATTRIBUTE + "(") &&
                    us[i].EndsWith(")") &&
                    us[i].Length > ATTRIBUTE.Length + 2)
                    return us[i].Substring(ATTRIBUTE.Length + 1, us[i].Length - (ATTRIBUTE.Length + 2));
            }

            return string.Empty;
        }

        public static string DueCondition(string units)
        {
            if (string.IsNullOrEmpty(units))
                return string.Empty;

            string[] us = units.Split(';');

            for (int i = 0; i < us.Length; i++)
            {
                // Same parsing as DueAttribute; "Condition(" is also 10 characters long.
                if (us[i].StartsWith(CONDITION + "(") &&
                    us[i].EndsWith(")") &&
                    us[i].Length > CONDITION.Length + 2)
                    return us[i].Substring(CONDITION.Length + 1, us[i].Length - (CONDITION.Length + 2));
            }

            return string.Empty;
        }

        public static bool DueOnAttribute(string units)
        {
            return !String.IsNullOrEmpty(DueAttribute(units));
        }

        public static bool DueOnCondition(string units)
        {
            return !String.IsNullOrEmpty(DueCondition(units));
        }
        
        public static DateTime CalculateDueTimeOnAttribute(DiaryDueTime when, WorkflowInstanceData wid, DateTime value, TimeZoneInfo timezone)
        {
            // The interval is added to the attribute's date before any kind or time-zone handling.
            DateTime dt = when.CalculateDueTimeFrom(value);
            
            // handle local datetimes here since we are dealing with dates on databases
            dt = dt.Kind == DateTimeKind.Unspecified ? DateTimeUtil.AsUtcDt(dt) : DateTimeUtil.ToUtcDT(dt);            
            dt = DateTimeUtil.DetermineBasedOnDateTime(dt, timezone);

            // Only a UTC result is converted; a Local or Unspecified result from the time-zone
            // step is returned unchanged.
            if (dt.Kind == DateTimeKind.Utc)
                dt = dt.ToLocalTime();
            
            return dt;
        }        

        public static DateTime CalculateDueTimeOnCondition(DiaryDueTime when, WorkflowInstanceData wid, TimeZoneInfo timezone, Guid instanceId)
        {
            // The fallback is DateTimeUtil.MaxValueUtc, which is converted to local time if its
            // Kind is Utc.
            return CalculateDueTimeOnCondition(when, wid, DateTimeUtil.MaxValueUtc, timezone, instanceId);
        }

        public static DateTime CalculateDueTimeOnCondition(DiaryDueTime when, WorkflowInstanceData wid, DateTime dueTime, TimeZoneInfo timezone, Guid instanceId)
        {
            string s = DiaryDueTime.DueCondition(when.Unit);

            TextReplacementObject TRO = SourceObjectBroker.Broker.GetTextReplacementObject(wid.SourceObject, instanceId);

            BranchComparison bc = new BranchComparison();
            object o = bc.Evaluate<bool>(s, TRO);

            bool b;
            // Only a boxed true moves the due time to the zone-adjusted current time plus the
            // interval; false, null or a non-bool result keeps the dueTime that was passed in.
            if (o is bool && (b = (bool)o))
                dueTime = when.CalculateDueTimeFrom(DateTimeUtil.DetermineBasedOnDateTime(DateTimeUtil.CurrentUtcTime, timezone));

            if (dueTime.Kind == DateTimeKind.Utc)
                dueTime = dueTime.ToLocalTime();

            return dueTime;
        }

        public static object DueAttributeTagValue(string attribute, IDataDrivenInfo sourceObject, Guid instanceId)
        {
            if (String.IsNullOrEmpty(attribute) || 
                !attribute.StartsWith(SpecialTagConstants.OPENING) || !attribute.EndsWith(SpecialTagConstants.CLOSING))
                return null;

            TextReplacementObject TRO = SourceObjectBroker.Broker.GetTextReplacementObject(sourceObject, instanceId);
            if (TRO == null)
                return null;

            // Assumes the opening and closing markers are single characters. A missing key gives
            // an empty string, while non-tag input or a missing replacement object gives null.
            string key = attribute.Substring(1, attribute.Length - 2); /* remove leading and trailing symbols */
            return TRO.Values.ContainsKey(key) ? TRO.Values[key][0].Value : string.Empty;
        }

        public static DateTime CalculateDueTime(IDataDrivenInfo sourceObject, string whenUnit, Guid instanceId)
        {
            if ( DueOnAttribute(whenUnit) )
            {
                IDataDrivenAttribute attr = EntityUtil.GetAttribute(DueAttribute(whenUnit), sourceObject);
                // A missing or non-DateTime attribute falls back to the current local time.
                return ( attr != null && attr.Value is DateTime ) ? (DateTime)attr.Value : DateTime.Now;
            }
            else
            {
                DateTime value = DateTimeUtil.MIN_VALUE;
                // Otherwise whenUnit itself is treated as a tag; a non-string value becomes null
                // here and leaves value at DateTimeUtil.MIN_VALUE.
                string valueAsString = DueAttributeTagValue(whenUnit, sourceObject, instanceId) as string;
                if (!string.IsNullOrEmpty(valueAsString))
                    DateTime.TryParse(valueAsString, out value);
                return value;
            }
        }

        public DateTime CalculatedDueTime
        {
            get { return this.CalculatedDueTimeAfter(DateTimeUtil.CurrentLocalTime); }
        }

        public DateTime CalculateDueTimeFrom(DateTime dateTime)
        {
            // Gives the same result as CalculatedDueTimeAfter, since Interval is already an int.
            return this.GetDueTime(dateTime, Convert.ToInt32(Interval));
        }

        public DateTime CalculatedDueTimeBefore(DateTime dateTime)
        {
            return this.GetDueTime(dateTime, Convert.ToDouble(Interval) * -1);
        }

        public DateTime CalculatedDueTimeAfter(DateTime dateTime)
        {
            return this.GetDueTime(dateTime, Convert.ToDouble(Interval));
        }

        /// <summary>
        /// The first part that is neither Attribute nor Condition decides, matched
        /// case-sensitively; Now or an unknown name returns dateTime unchanged. Example:
        /// "Condition(x);Week" with interval 2 adds 14 days.
        /// </summary>
        private DateTime GetDueTime(DateTime dateTime, double interval)
        {
            string [] us = Unit.Split(';');
            
            for (int i = 0; i < us.Length; i++)
            {
                if (DueOnAttribute(us[i]) || DueOnCondition(us[i]))
                    continue;

                switch (us[i])
                {
                    case MINUTE: return dateTime.AddMinutes(interval);
                    case HOUR: return dateTime.AddHours(interval);
                    case DAY: return dateTime.AddDays(interval);
                    case BUSINESSDAY:
                    case BUSINESSDAY_HISTORIC:  return DateTimeUtil.AddWorkingDays(dateTime, Convert.ToInt32(interval));
                    case WEEK: return dateTime.AddDays(Convert.ToInt32(interval) * 7);
                    case MONTH: return dateTime.AddMonths(Convert.ToInt32(interval));
                    case YEAR: return dateTime.AddYears(Convert.ToInt32(interval));
                    case NOW:
                    default: return dateTime;
                }
            }

            // Reached only when every part is Attribute or Condition, and then dateTime is
            // ignored.
            return System.DateTime.Now;
        }

        /// <summary>
        /// True for the nine time-unit names GetDueTime applies, matched case-sensitively; null,
        /// empty, Ask, Attribute and Condition give false.
        /// </summary>
        private bool IsValidUnit(string unit)
        {
            if (string.IsNullOrEmpty(unit))
                return false;

            switch (unit)
            {
                case MINUTE:
                case HOUR:
                case DAY:
                case BUSINESSDAY:
                case BUSINESSDAY_HISTORIC:
                case WEEK:
                case MONTH:
                case YEAR:
                case NOW:
                    return true;
            }

            return false;
        }
    }
}
