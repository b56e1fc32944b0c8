/*
 * Records one client history entry: the client and user ids, an action text and a timestamp, under
 * model id "oe.clienthistory". Timestamps are stored in UTC: the setter converts Local values and
 * rejects Unspecified ones, and DisplayProperties converts back to local time for display. Both
 * ids start at -1 until assigned.
 */
using System;
using System.Collections.Generic;
namespace CMS.Business.Client
{
	using System;
	using CMS.Business.Util;
	using CMS.Business.FollowUp;

	/// <summary>
    /// Client Followup Data
	/// </summary>
	[Serializable]
    public class ClientHistoryInfo : FollowUpInfoBase, IClientHistoryInfo
    {
        public override string ModelId { get { return "oe.clienthistory"; } }
        
        private int clientId = -1;
        public int ClientId
        {
            get { return clientId; }
            set { clientId = value; }
        }

        private int userId = -1;
        public int UserId
        {
            get { return userId; }
            set { userId = value; }
        }

        private string action = "";
        public string Action
        {
            get { return action; }
            set { action = value; }
        }

        /// <summary>
        /// Every constructor overwrites this initial value through the Timestamp setter, so the
        /// stored value always has Utc kind.
        /// </summary>
        private DateTime timestamp = DateTime.Now;
        public DateTime Timestamp
        {
            get { return timestamp; }
            // For example, a Local 10:00 at UTC+1 is stored as 09:00 Utc; a value of Unspecified
            // kind, such as one from DateTime.Parse without a zone, makes the setter throw.
            set { timestamp = ToUtcDT(value); }
        }

        public ClientHistoryInfo() : base(-1, "")
        {
            Timestamp = CurrentUtcTime;
        }
        public ClientHistoryInfo(string action) : base(-1, "")
        {
            Action = action;
            Timestamp = CurrentUtcTime;
        }
        /// <summary>
        /// The caller's timestamp must be Local or Utc; an Unspecified one throws from the setter.
        /// </summary>
        public ClientHistoryInfo(string action, DateTime timestamp) : base(-1, "")
        {
            Action = action;
            Timestamp = timestamp;
        }

        /// <summary>
        /// Mirror of ToUtcDT: Utc values are shifted to local time, Local ones are returned as they
        /// are, and Unspecified ones are logged and rejected.
        /// </summary>
        private DateTime ToLocalDt(DateTime dateTime) 
		{
			if( dateTime.Kind == DateTimeKind.Local) 
			{
				return dateTime;
			}
			else if( dateTime.Kind == DateTimeKind.Utc ) 
			{
				return dateTime.ToLocalTime();
			} 
			else 
			{
				CMSLogger.Logger.Warn("Cannot convert DateTime of 'Unspecified' Kind to Local Time");
                throw new Exception("Cannot convert DateTime of 'Unspecified' Kind to Local Time");
			}
		}

        public Dictionary<string, string> DisplayProperties
        {
            get
            {
                Dictionary<string, string> DispProp = new Dictionary<string, string>();
                DispProp["Action"] = action;
                // The stored UTC timestamp is shown in local time, formatted with the current
                // culture.
                DispProp["When"] = ToLocalDt(timestamp).ToString(System.Globalization.CultureInfo.CurrentCulture);
                return DispProp;
            }
        }

        /// <summary>
        /// Standard Action values for history entries.
        /// </summary>
        public struct Operations
        {
            public static string CREATED = "Created";
            public static string MODIFIED = "Modified";
            public static string DELETED = "Deleted";
            public static string EMAILED = "Emailed";
        }


        #region Util 
		/// <summary>
		/// Converts a DateTime to Universal Time 
		/// </summary>
		/// <param name="dateTime">The DateTime to convet to UTC</param>
		/// <returns>A DateTime representation of dateTime converted to UTC</returns>
		private DateTime ToUtcDT(DateTime dateTime)
		{
			if( dateTime.Kind == DateTimeKind.Utc) 
			{
				return dateTime;
			}
			else if( dateTime.Kind == DateTimeKind.Local ) 
			{
				return dateTime.ToUniversalTime();
			} 
			else 
			{
				// error case, we cannot align this time to UTC and should throw and exception
				CMSLogger.Logger.Warn("Cannot convert DateTime of 'Unspecified' kind to UTC");
                throw new Exception("Cannot convert DateTime of 'Unspecified' kind to UTC");
			}
		}



    
		/// <summary>
		/// Returns the current UTC DateTime
		/// </summary>
		private DateTime CurrentUtcTime { get { return DateTime.UtcNow; } }
        
        #endregion
        
    }
}
