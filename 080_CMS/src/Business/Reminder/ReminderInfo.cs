/*
 * ReminderInfo is a serializable reminder or task record built on FollowUpInfoBase, with an empty
 * attribute that tags the Subject, When and MessageBody properties. Its date setters store UTC
 * through DateTimeUtil, and its user setters turn null into UserInfo.EmptyUser. DisplayProperties
 * converts these values back into display strings.
 */
using System;
using System.Collections.Generic;
using CMS.Business.FollowUp;
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.DataDriven;

namespace CMS.Business.Reminder
{
	[AttributeUsage(AttributeTargets.Property)]
	public class SummaryTableAttribute : Attribute
	{
		public SummaryTableAttribute()
		{
		}
	}
    
	[Serializable]
	public class ReminderInfo : FollowUpInfoBase, ICloneable, IInfoProperties
	{
		/// <summary>
		/// Uses the invalid reminder ID and an empty name; every other value comes from the field
		/// initializers below.
		/// </summary>
		public ReminderInfo() : base(INVALID_REMINDER_ID, string.Empty)
		{
		}
		
		public ReminderInfo(int id, 
			string subject, 
			DateTime when, 
			string messageBody, 
			IUserInfo fromUser,  
			IUserInfo toUser,
			ReminderStatus status,
			IDDInfoDescriptor infoDes)
			: base(id, subject)
		{
			// These assignments go through the property setters, so the time is stored as UTC and
			// a null user becomes EmptyUser.
			When 		= when;
			MessageBody	= messageBody;
			FromUser	= fromUser;
			ToUser		= toUser;
			Info        = infoDes;
			Status      = status;
		}
		
		public object Clone()
		{
			// The copy gets the invalid ID so it is not taken for the same record. Only
			// constructor values are copied, so RequestId, LastModifiedDate, Priority, Completed,
			// KeyDate and HandledBy keep their defaults. The user and descriptor references are
			// shared with the original.
			return new ReminderInfo(INVALID_REMINDER_ID, Subject, When, MessageBody, FromUser, ToUser, Status, Info);
		}
		
		#region Public properties
		
		[SummaryTable]
		public string Subject
		{
			// The subject is kept in the base class's Name, which ToString also returns.
			get {return Name;}
			set {Name = value;}
		}
		
		[SummaryTable]
		public DateTime When
		{
			get {return when;}
			set {when = DateTimeUtil.ToUtcDT(value);}
		}

		[SummaryTable]
		public string MessageBody
		{
			get {return messageBody;}
			set {messageBody = value;}
		}

		public IUserInfo FromUser
		{
			get {return from;}
			set 
			{
				// Because null is replaced here, this setter never leaves FromUser null; ToUser
				// below follows the same rule.
				if (value == null)
				{
					from = UserInfo.EmptyUser;
				}
				else
				{
					from = value;
				}
			}
		}

		public IUserInfo ToUser
		{
			get {return to;}
			set 
			{
				if (value == null)
				{
					to = UserInfo.EmptyUser;
				}
				else
				{
					to = value;
				}
			}
		}

		public IDDInfoDescriptor Info
		{
			get {return info;}
			set {info = value;}
		}

		public ReminderStatus Status
		{
			get {return status;}
			set {status = value;}
		}

		public DateTime LastModifiedDate
		{
			get {return lastModifiedDate;}
			set { lastModifiedDate = DateTimeUtil.ToUtcDT(value);}
		}

		public int RequestId
		{
			get {return requestId;}
			set {requestId = value;}
		}

		override public string ModelId
		{
			get {return "oe.task";}
		}

		public int Completed
		{
			get {return completed;}
			set {completed = value;}
		}

		public int Priority
		{
			get {return priority;}
			set {priority = value;}
		}

		public bool KeyDate
		{
			get { return keyDate; } 
			set { keyDate = value; }
		}

		public int HandledBy
		{
			get { return handledBy; }
			set { handledBy = value; }
		}

		#endregion

		#region Attributes
		
		DateTime				when		= DateTimeUtil.CurrentUtcTime;
		string					messageBody = string.Empty;
		IUserInfo               from		= UserInfo.EmptyUser;
		IUserInfo               to  		= UserInfo.EmptyUser;
		IDDInfoDescriptor       info        = null;
		ReminderStatus          status      = ReminderStatus.Unhandled;
		int                     requestId   = INVALID_ID;
		DateTime				lastModifiedDate;
		int						priority = 0;
		int						completed = 0;
		bool                    keyDate = false;
		int						handledBy = INVALID_ID;
		#endregion

		#region Static properties
		/// <summary>
		/// Equals the base INVALID_ID; the default constructor and Clone both use it.
		/// </summary>
		public static int INVALID_REMINDER_ID = INVALID_ID;
		#endregion

		public Dictionary<string, string> DisplayProperties
		{
			get
			{
				var properties = new Dictionary<string, string>();
				// The stored UTC time is converted back to local time and formatted with the
				// shared DATE_FORMAT.
				properties["When"] = DateTimeUtil.ToLocalDt(when).ToString(DateTimeUtil.DATE_FORMAT);

				// The Attachment entry appears only when a descriptor is set.
				if (info != null)
				{
					properties["Attachment"] = info.Name;
				}

				properties["From"] = from != null ? from.FriendlyName : string.Empty;
				properties["To"] = to != null ? to.FriendlyName : string.Empty;
				return properties;
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
