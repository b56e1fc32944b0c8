/*
 * Holds one diary entry: subject, type, start and end times, owning and sending users, recipients,
 * and attached clients, cases, documents and contacts. The entry text is kept in the base class's
 * name field. Every date setter and the full constructor pass values through DateTimeUtil.ToUtcDT,
 * so stored dates are UTC. DisplayProperties converts them back to local time for display.
 * Attachments merges the four typed lists into one list, and its setter splits a mixed list back
 * into them.
 */
using CMS.Business.DataDriven;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.FollowUp;
using System;
using System.Text;
using System.Runtime.CompilerServices;

namespace CMS.Business.Diary
{
	[Serializable()]
	public class DiaryEntryInfo : FollowUpInfoBase, IInfoProperties
	{
		/// <summary>
		/// Id that the parameterless constructor gives an entry which has no real id.
		/// </summary>
		public static int INVALID_DIARYENTRY_ID = -1;

		#region Private members

		private string subject = string.Empty;
		private DiaryEntryType type = DiaryEntryType.Appointment;
		/// <summary>
		/// Start and end both default to the current UTC time, so a new entry has zero length until
		/// they are set.
		/// </summary>
		private DateTime startDate = DateTimeUtil.CurrentUtcTime;
		private DateTime endDate = DateTimeUtil.CurrentUtcTime;
        /// <summary>
        /// These have no initializer, so they stay DateTime.MinValue until assigned.
        /// </summary>
        private DateTime lastModifiedDate;
        private DateTime createdDate;

		/// <summary>
		/// Non-null defaults let DisplayProperties read FriendlyName on a default-built entry. The
		/// full constructor replaces both with whatever it is given.
		/// </summary>
		private IUserInfo userInfo = new UserInfo();
		private IUserInfo from = new UserInfo();

		/// <summary>
		/// Each list holds one kind of attachment. Attachments reads and writes all four together.
		/// </summary>
		private List<IClientInfoDescriptor> clients = new List<IClientInfoDescriptor>();
		private List<ICaseInfoDescriptor> cases = new List<ICaseInfoDescriptor>();
		private List<IDocumentInfoDescriptor> documents = new List<IDocumentInfoDescriptor>();
        private List<IDDInfoDescriptor> contacts = new List<IDDInfoDescriptor>();

		private List<IUserInfo> recipients = new List<IUserInfo>();

		#endregion Private members

		#region Constructors
		/// <summary>
		/// Starts with the invalid id and empty text.
		/// </summary>
		public DiaryEntryInfo()
			: base(INVALID_DIARYENTRY_ID, "")
		{
		}

		/// <summary>
		/// Dates get the same UTC conversion as the property setters, so entries built either way
		/// store the same kind of time.
		/// </summary>
		public DiaryEntryInfo(int id, string subject, string text, DateTime startDate,
			DateTime endDate, DiaryEntryType type, IUserInfo userInfo, IUserInfo from)
			: base(id, text)
		{
			this.subject = subject;
            this.startDate = DateTimeUtil.ToUtcDT(startDate);
            this.endDate = DateTimeUtil.ToUtcDT(endDate);
			this.type = type;
			this.userInfo = userInfo;
			this.From = from;
		}
		#endregion Constructors

		#region StockInfoBase class overrides

		/// <summary>
		/// Fixed model id reported for every diary entry.
		/// </summary>
		public override string ModelId
		{
			get { return "oe.appointment"; }
		}

		#endregion StockInfoBase class overrides

		#region Overridden ToString method of System.Object
		public override string ToString()
		{
			return subject;
		}
		#endregion Overridden ToString method of System.Object

		#region Public properties
		public string Subject
		{
			get
			{
				return subject;
			}
			set
			{
				subject = value;
			}
		}

		public DiaryEntryType Type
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

        public System.DateTime StartDate
        {
            get
            {
                return startDate;
            }
            set 
            {
                startDate = DateTimeUtil.ToUtcDT(value);
            }
        }

        public System.DateTime EndDate
        {
            get
            {
                return endDate;
            }
            set 
            {
                endDate = DateTimeUtil.ToUtcDT(value);
            }
        }

		/// <summary>
		/// Reads and writes the inherited name field, which is the same value the constructor
		/// passes to the base as text.
		/// </summary>
		public string Text
		{
			get
			{
				return name;
			}
			set
			{
				name = value;
			}
		}

		public IUserInfo User
		{
			get
			{
				return userInfo;
			}
			set
			{
				userInfo = value;
			}
		}

		public List<IUserInfo> Recipients
		{
			get
			{
				return recipients;
			}
			set
			{
				recipients = value;
			}
		}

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
		/// The getter builds a new list on each call, in the order clients, cases, documents,
		/// contacts. Changing the returned list does not change the entry. All four Attached lists
		/// must be non-null for the loops to run.
		/// </summary>
		public List<IDDInfoDescriptor> Attachments
		{
			get
			{
				List<IDDInfoDescriptor> attachments = new List<IDDInfoDescriptor>();
				foreach (IClientInfoDescriptor c in AttachedClients)
				{
					attachments.Add(c);
				}
				foreach (ICaseInfoDescriptor c in AttachedCases)
				{
					attachments.Add(c);
				}
				foreach (IDocumentInfoDescriptor d in AttachedDocuments)
				{
					attachments.Add(d);
				}

                foreach (IDDInfoDescriptor c in AttachedContacts)
				{
					attachments.Add(c);
				}	
				return attachments;
			}
			set
			{
				// A null value leaves the current attachments as they are.
				if (value == null)
				{
					return;
				}
				// Any non-null value replaces all four lists, so an empty list clears every
				// attachment.
				clients = new List<IClientInfoDescriptor>();
				cases = new List<ICaseInfoDescriptor>();
				documents = new List<IDocumentInfoDescriptor>();
				contacts = new List<IDDInfoDescriptor>();
				foreach (IDDInfoDescriptor d in value)
				{
					// The checks run in order, so a descriptor matching several interfaces goes
					// into the first matching list. Contacts are recognised only by a
					// case-insensitive ModelId match with KnownDataDrivenEntities.CONTACT. A
					// descriptor matching none of the checks is dropped.
					if (d is IClientInfoDescriptor)
						clients.Add(d as IClientInfoDescriptor);
					else if (d is ICaseInfoDescriptor)
						cases.Add(d as ICaseInfoDescriptor);
					else if (d is IDocumentInfoDescriptor)
						documents.Add(d as IDocumentInfoDescriptor);
					else if (string.Compare(d.ModelId, KnownDataDrivenEntities.CONTACT, true) == 0)
						contacts.Add(d);
				}
			}
		}

		public List<IClientInfoDescriptor> AttachedClients
		{
			get
			{
				return clients;
			}
			set
			{
				clients = value;
			}
		}

		public List<ICaseInfoDescriptor> AttachedCases
		{
			get
			{
 				return cases;
			}
			set
			{
				cases = value;
			}
		}

		public List<IDocumentInfoDescriptor> AttachedDocuments
		{
			get
			{
 				return documents;
			}
			set
			{
				documents = value;
			}
		}

        public List<IDDInfoDescriptor> AttachedContacts
        {
            get
            {
                return contacts;
            }
            set
            {
                contacts = value;
            }
        }

        public DateTime LastModifiedDate
        {
            get { return lastModifiedDate; }
            set { lastModifiedDate = DateTimeUtil.ToUtcDT(value); }
        }

        public DateTime CreatedDate
        {
            get { return createdDate; }
            set { createdDate = DateTimeUtil.ToUtcDT(value); }
        }
		#endregion Public properties

		#region IInfoProperties Members

		/// <summary>
		/// Builds a new label-to-text map on each call. Start and End are shown in local time with
		/// DATE_FORMAT, and From and User must be non-null.
		/// </summary>
		public Dictionary<string, string> DisplayProperties
		{
			get
			{
				Dictionary<string, string> result = new Dictionary<string, string>();
				result.Add("Subject", Subject);
				result.Add("Type", Type.ToString());
				result.Add("Start", DateTimeUtil.ToLocalDt(StartDate).ToString(DateTimeUtil.DATE_FORMAT));
				result.Add("End", DateTimeUtil.ToLocalDt(EndDate).ToString(DateTimeUtil.DATE_FORMAT));
				result.Add("From", From.FriendlyName);
				result.Add("To", User.FriendlyName);

				// An attachment label is added only when its list has items. Names are joined with
				// "; ", so clients A and B give "A; B".
				if (AttachedClients != null && AttachedClients.Count > 0)
				{
					StringBuilder attachment = new StringBuilder();
					foreach (IClientInfoDescriptor d in AttachedClients)
					{
						if (attachment.Length > 0)
							attachment.Append("; ");
						attachment.Append(d.Name);
					}
					result.Add("Clients", attachment.ToString());
				}
				if (AttachedCases != null && AttachedCases.Count > 0)
				{
					StringBuilder attachment = new StringBuilder();
					foreach (ICaseInfoDescriptor d in AttachedCases)
					{
						if (attachment.Length > 0)
							attachment.Append("; ");
						attachment.Append(d.Name);
					}
					result.Add("Cases", attachment.ToString());
				}
				if (AttachedDocuments != null && AttachedDocuments.Count > 0)
				{
					StringBuilder attachment = new StringBuilder();
					foreach (IDocumentInfoDescriptor d in AttachedDocuments)
					{
						if (attachment.Length > 0)
							attachment.Append("; ");
						attachment.Append(d.Name);
					}
					result.Add("Documents", attachment.ToString());
				}
				if (AttachedContacts != null && AttachedContacts.Count > 0)
				{
					StringBuilder attachment = new StringBuilder();
					// The foreach casts each contact to IContactInfoDescriptor and shows it by its
					// ToString rather than by a Name.
					foreach (IContactInfoDescriptor c in AttachedContacts)
					{
						if (attachment.Length > 0)
							attachment.Append("; ");
						attachment.Append(c.ToString());
					}
					result.Add("Contacts", attachment.ToString());
				}

				return result;
			}
		}

		#endregion
    }
}
