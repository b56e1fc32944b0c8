/*
 * Records one entry in a case's history: the case id, the acting user, the action text, notes and
 * a timestamp. The Timestamp setter converts incoming values to UTC through ToUtcDT. ToString and
 * DisplayProperties convert the time back to local through ToLocalDt. IsAudit sorts action strings
 * into audit entries and other entries using the names in Operations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.DataDriven.Case
{
	/// <summary>
	/// Summary description for CaseHistory.
	/// </summary>
	[Serializable]
	public class CaseHistoryInfo : FollowUpInfoBase, IInfoProperties, ICaseHistoryInfo
	{
		/// <summary>
		/// Action names compared against Action in IsAudit; NOTE and EMAILED are in neither audit
		/// list, so those entries are not audit.
		/// </summary>
		public struct Operations
		{
			public static String CREATED = "Created";
			public static String MODIFIED = "Modified";
			public static String DELETED = "Deleted";
			public static String CLOSED = "Closed";
			public static String REOPENED = "Reopened";
			public static String NOTE = "Note";
			public static String WORKFLOW = "Workflow";
			public static String STAGE = "Stage";
			public static String EMAILED = "Emailed";
		}

		private int caseId = -1;
		private IUserInfo userInfo = new UserInfo();
		private string action = string.Empty;
		/// <summary>
		/// Defaults to the current UTC time, so a new entry already has Kind Utc and never trips
		/// the Unspecified check in ToLocalDt.
		/// </summary>
		private DateTime timestamp = DateTime.UtcNow;
		private string notes = string.Empty;

		/// <summary>
		/// Constructor
		/// </summary>
		public CaseHistoryInfo() : base(InfoBase.INVALID_ID, string.Empty)
		{
		}

		/// <summary>
		/// Constructor
		/// </summary>
		public CaseHistoryInfo( string action )
			: base( InfoBase.INVALID_ID, string.Empty )
		{
			Action=action;
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public CaseHistoryInfo( string action, DateTime timestamp )
			: base( InfoBase.INVALID_ID, string.Empty )
		{
			Action=action;
			// Goes through the Timestamp setter, so a timestamp with Kind Unspecified throws here.
			Timestamp=timestamp;
		}

		public override string ModelId
		{
			get { return "oe.casehistory"; }
		}

		public bool IsAudit
		{
			get
			{
				// Exact, case-sensitive matches: "Modified" counts, "modified" does not.
				String[] AUDIT_ARRAY = new String[] { Operations.CREATED, Operations.MODIFIED, Operations.DELETED, Operations.CLOSED, Operations.REOPENED };
				// Prefix matches, so "Workflow started" or "Stage 2" count as audit entries.
				String[] AUDIT_BEGINS = new String[] { Operations.WORKFLOW, Operations.STAGE };

				foreach ( String audit in AUDIT_ARRAY )
				{
					if ( action.Equals( audit ) )
						return true;
				}

				foreach (String begin in AUDIT_BEGINS)
				{
					if (action.StartsWith(begin))
					{
						return true;
					}
				}

				// For example "Note" or "Emailed" fall through to here.
				return false;
			}
		}

		public int CaseId
		{
			get { return caseId; }
			set { caseId = value; }
		}

		public IUserInfo User
		{
			get { return userInfo; }
			set { userInfo = value; }
		}

		public string Action
		{
			get { return action; }
			set { action = value; }
		}

		public string Notes
		{
			get { return notes; }
			set { notes = value; }
		}

		public DateTime Timestamp
		{
			get { return timestamp; }
			// Local values are shifted to UTC, UTC values are kept, and Unspecified values are
			// logged and rejected with an exception.
			set { timestamp = ToUtcDT(value); }
		}

		public string TimestampDisplay
		{
			// Formats the stored UTC value directly with the current culture's short formats, with
			// no local conversion.
			get { return Timestamp.ToShortDateString() + " - " + Timestamp.ToShortTimeString(); }
		}

		/// <summary>
		/// Returns a string representation of thie object
		/// </summary>
		public override string ToString()
		{
			StringBuilder builder = new StringBuilder();
			builder.Append( Action );
			builder.Append( " by " ); builder.Append( User.FriendlyName );
			// The date part is the UTC date in the invariant long-date pattern, while the time
			// appended next is converted to local time.
			builder.Append( " on " ); builder.Append( Timestamp.ToString( "D", DateTimeFormatInfo.InvariantInfo ) );
			builder.Append( " at " ); builder.Append( ToLocalDt( Timestamp ).ToShortTimeString() );

			return builder.ToString();
		}

		/// <summary>
		/// Convert DateTime to UTC time.
		/// </summary>
		/// <param name="dateTime"></param>
		private DateTime ToUtcDT( DateTime dateTime )
		{
			// Only Utc and Local kinds can be converted; Unspecified carries no offset to convert
			// from.
			if ( dateTime.Kind == DateTimeKind.Utc )
				return dateTime;
			else if ( dateTime.Kind == DateTimeKind.Local )
				return dateTime.ToUniversalTime();
			else
			{
				CMSLogger.Logger.Warn( "Cannot convert DateTime of 'Unspecified' kind to UTC" );
				throw new Exception( "Cannot convert DateTime of 'Unspecified' kind to UTC" );
			}
		}

		/// <summary>
		/// Mirror of ToUtcDT: Local is kept, UTC is shifted, and Unspecified is logged and throws.
		/// </summary>
		private DateTime ToLocalDt( DateTime dateTime )
		{
			if ( dateTime.Kind == DateTimeKind.Local )
				return dateTime;
			else if ( dateTime.Kind == DateTimeKind.Utc )
				return dateTime.ToLocalTime();
			else
			{
				CMSLogger.Logger.Warn( "Cannot convert DateTime of 'Unspecified' Kind to Local Time" );
				throw new Exception( "Cannot convert DateTime of 'Unspecified' Kind to Local Time" );
			}
		}

		private DateTime CurrentUtcTime
		{
			get { return DateTime.UtcNow;}
		}

		#region IInfoProperties Members

		public System.Collections.Generic.Dictionary<string, string> DisplayProperties
		{
			get
			{
				Dictionary<string, string> props = new Dictionary<string, string>();
				props["User"] = userInfo.FriendlyName;
				props["Action"] = action;
				// Converted to local time and formatted in the current culture, unlike
				// TimestampDisplay.
				props["When"] = ToLocalDt( timestamp ).ToString( System.Globalization.CultureInfo.CurrentCulture);

				return props;
			}
		}

		#endregion
	}
}
