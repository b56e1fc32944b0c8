using CMS.Business.DataDriven;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.Business.CallLog
{
	/// <summary>
	/// CallLogInfo class represent the entity of Call Log.
	/// </summary>	
	[System.Serializable()]
	public class CallLogInfo : FollowUpInfoBase, ICloneable, IInfoProperties
	{
		/// <summary>
		/// This is the id given to new and cloned call logs. It is a public static field, so
		/// assigning it changes that id everywhere.
		/// </summary>
		public static int INVALID_CALLLOG_ID = -1;

		/// <summary>
		/// When the call was made.
		/// </summary>
		private DateTime when = DateTimeUtil.CurrentUtcTime;
		/// <summary>
		/// Body of call log.
		/// </summary>
		private string messageBody = String.Empty;
		/// <summary>
		/// The category.
		/// </summary>
		private string _category = string.Empty;
		/// <summary>
		/// User that logged the call.
		/// </summary>
		private IUserInfo from = null;
		/// <summary>
		/// User that the log is assigned to.
		/// </summary>
		private IUserInfo to = null;
		/// <summary>
		/// DDDatabase information.
		/// </summary>
		private IDDInfoDescriptor infoDes = null;
		/// <summary>
		/// Status of the call log.
		/// </summary>
		private CallLogStatus status = CallLogStatus.NotTaken;
		/// <summary>
		/// Type of call.
		/// </summary>
		private CallLogType type = CallLogType.Phone;
		/// <summary>
		/// The duration of the call in minutes, represents an integer duration in minutes(1/60th hour increments, always at least 1 minute) a person spent toward a call.
		/// </summary>
		private int durationMinutes = 0;

		/// <summary>
		/// Initialization constructor.
		/// </summary>
		public CallLogInfo() : base(INVALID_CALLLOG_ID, string.Empty)
		{
		}

		/// <summary>
		/// Initialization constructor.
		/// </summary>
		/// <param name="id">Call log identifier.</param>
		/// <param name="subject">Call log subject.</param>
		/// <param name="when">The time of the call.</param>
		/// <param name="messageBody">Call log message body.</param>
		/// <param name="from">From user.</param>
		/// <param name="to">To user.</param>
		/// <param name="info">DD info.</param>
		/// <param name="status">Call log status.</param>
		/// <param name="type">Call log type.</param>
		/// <param name="category">The category of the call log.</param>
		/// <param name="durationMins">The duration of the call in minutes toward the call.</param>
		public CallLogInfo ( int id, string subject, DateTime when, string messageBody, IUserInfo from, IUserInfo to, IDDInfoDescriptor info, CallLogStatus status, 
			CallLogType type, string category, int durationMins) : base (id, subject)
		{
			// The field is set directly, so the UTC conversion in the When setter is skipped and
			// the caller must pass a UTC time.
			this.when = when;// UTC
			this.MessageBody = messageBody;
			this.From = from;
			this.To = to;
			// The setter ignores null, so a null info leaves the descriptor unset and the
			// attachment step below is skipped.
			this.InfoDescriptor = info;
			this.Status = status;
			this.Type = type;
			_category = category;
			durationMinutes = durationMins;
			// Set the attachment
			if (this.InfoDescriptor != null)
			{
				// This writes the descriptor's own name back to it, because Attachment reads and
				// writes InfoDescriptor.Name.
				this.Attachment = this.InfoDescriptor.Name;
			}
		}

		/// <summary>
		/// Deep clone of call log object.
		/// </summary>
		/// <returns>Deep clone.</returns>
		public object Clone()
		{
			// The clone gets the -1 id, so it counts as a new record. From, To and InfoDescriptor
			// are shared with the source, not copied.
			CallLogInfo cloned = new CallLogInfo(CallLogInfo.INVALID_CALLLOG_ID, this.Subject, this.When, this.MessageBody, 
				this.From, this.To, this.InfoDescriptor, this.Status, this.Type, this._category, durationMinutes);
			return cloned;
		}

		/// <summary>
		/// Subject of call log.
		/// </summary>
		public string Subject
		{
			get
			{
				return this.Name;
			}
			set
			{
				this.Name = value;
			}
		}

		/// <summary>
		/// Category of the log
		/// </summary>
		public string Category
		{
			get
			{
				return this._category;
			}
			set
			{
				this._category = value;
			}
		}

		/// <summary>
		/// Call log 'when'.
		/// </summary>
		public DateTime When
		{
			get
			{
				return when;
			}
			set
			{
				// Stored as UTC, and DisplayProperties converts it back to local time for display.
				when = DateTimeUtil.ToUtcDT(value);
			}
		}

		/// <summary>
		/// The call log message body.
		/// </summary>
		public string MessageBody
		{
			get
			{
				return messageBody;
			}
			set
			{
				messageBody = value;
			}
		}

		/// <summary>
		/// From user.
		/// </summary>
		public IUserInfo From
		{
			get
			{
				return from;
			}
			set
			{
				from = value;
			}
		}

		/// <summary>
		/// To user.
		/// </summary>
		public IUserInfo To
		{
			get
			{
				return to;
			}
			set
			{
				to = value;
			}
		}

		/// <summary>
		/// DD Info.
		/// </summary>
		public IDDInfoDescriptor InfoDescriptor
		{
			get
			{
				return infoDes;
			}
			set
			{
				// Null assignments are ignored, so once set, the descriptor cannot be cleared
				// through this property.
				if (value != null)
				{
					infoDes = value;
				}
			}
		}

		/// <summary>
		/// Call log status.
		/// </summary>
		public CallLogStatus Status
		{
			get
			{
				return status;
			}
			set
			{
				status = value;
			}
		}

		/// <summary>
		/// Call log type.
		/// </summary>
		public CallLogType Type
		{
			get
			{
				return type;
			}
			set
			{
				type = value;
			}
		}

		/// <summary>
		/// The duration of the call in minutes, represents an integer duration in minutes(1/60th hour increments, always at least 1 minute) a person spent toward a call.
		/// </summary>
		public int DurationMinutes
		{
			get
			{
				return this.durationMinutes;
			}
			// The value is stored as given, with no range applied here; new instances start at 0.
			set
			{
				this.durationMinutes = value;
			}
		}

		/// <summary>
		/// The file name of the attachment of the folder.
		/// </summary>
		public string Attachment
		{
			get
			{
				if (this.InfoDescriptor == null)
				{
					return string.Empty;
				}
				else
				{
					return this.InfoDescriptor.Name;
				}
			}
			set
			{
				// This requires InfoDescriptor to be set, and the assigned value becomes the
				// descriptor's name.
				this.InfoDescriptor.Name = value;
			}
		}

		/// <summary>
		/// Model id of the call log.
		/// </summary>
		public override string ModelId
		{
			get
			{
				return "oe.calllog";
			}
		}

		/// <summary>
		/// Returns a string representation of the call log.
		/// </summary>
		/// <returns>A string representation of the call log.</returns>
		public override string ToString()
		{
			// Returns the subject, since Subject reads and writes Name.
			return this.Name;
		}

		/// <summary>
		/// IInfoProperties implementation.
		/// </summary>
		public Dictionary<string, string> DisplayProperties
		{
			get
			{
				Dictionary<string, string> properties = new Dictionary<string, string>();

				properties["Attachment"] = this.Attachment;

				properties["When"] = DateTimeUtil.ToLocalDt(when).ToString(DateTimeUtil.DATE_FORMAT);
				// An unset From or To user is shown as an empty string.
				properties["From"] = from != null ? from.FriendlyName : string.Empty;
				properties["To"] = to != null ? to.FriendlyName : string.Empty;
				properties["Status"] = this.Status.ToString();
				properties["Type"] = type.ToString();

				return properties;
			}
		}
	}
}
