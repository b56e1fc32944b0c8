/*
 * Holds one internal message tied to a document, on top of FollowUpInfoBase, whose name it takes
 * from that document's Name. It stores the day, status, memo, sender and recipient user IDs,
 * folder, read flag and the action that raised it. The constructors chain so the fullest one fills
 * the four common fields first and then the user IDs. User IDs become display names only on
 * demand: SentToMessage uses a session the caller supplies, and DisplayProperties resolves a
 * session on each read. Equality compares calendar day, name and document ID rather than reference
 * identity.
 */
using System;
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.FollowUp;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Business.InternalEmail
{
    [Serializable]
	public class InternalEmailInfo : FollowUpInfoBase, IInfoProperties
	{
        public static string INBOX_FOLDER_NAME = "Inbox";
        public static string SENT_ITEMS_FOLDER_NAME = "Sent Items";
        public static string ARCHIVED_ITEMS_FOLDER_NAME = "Archived Items";
        /// <summary>
        /// Defaults to the current UTC time. Both document constructors overwrite it through the
        /// Day setter, so their value also goes through DateTimeUtil.ToUtcDT.
        /// </summary>
        DateTime day = DateTimeUtil.CurrentUtcTime;
        IDocumentInfo documentInfo = null;
        string status = string.Empty;
        string memo = string.Empty;
        /// <summary>
        /// A new message starts in the Inbox folder and unread, with both user IDs at -1 until the
        /// six-argument constructor or the setters assign them.
        /// </summary>
        int toId = -1;
        int fromId = -1;
        string folder = INBOX_FOLDER_NAME;
        bool unread = true;
        string action = string.Empty;

        public string FsIdName { get; set; }
        public string InfoIdName { get; set; }

        /// <summary>
        /// Action that triggered the email.
        /// </summary>
        public string Action
        {
            get { return this.action; }
            set { this.action = value; }
        }

        /// <summary>
        /// Document that the message is associated with.
        /// </summary>
        public IDocumentInfo Document
        {
            get { return documentInfo; }
            set { documentInfo = value; }
        }

        public string Folder
        {
            get { return folder; }
            set { folder = value; }
        }

        public bool UnRead
        {
            get { return unread; }
            set { unread = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public InternalEmailInfo() : base(0, string.Empty) {}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="day"></param>
        /// <param name="status"></param>
        /// <param name="memo"></param>
        public InternalEmailInfo(IDocumentInfo documentInfo, DateTime day, string status, string memo) : base(0, documentInfo.Name)
		{
			// The base call reads documentInfo.Name before this body runs, so this constructor
			// needs a non-null document.
			this.documentInfo = documentInfo;
			// Assigned through the property rather than the field, so the value passes through
			// ToUtcDT like any later Day assignment.
			Day = day;
			Status = status;
			Memo = memo;
		}

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="day"></param>
        /// <param name="status"></param>
        /// <param name="memo"></param>
        /// <param name="to"></param>
        /// <param name="from"></param>
        public InternalEmailInfo(IDocumentInfo documentInfo, DateTime day, string status, string memo, int to, int from) : this(documentInfo, day, status, memo)
		{
			// Runs after the four-argument constructor has stored document, day, status and memo.
			// The IDs are stored as given, with no check that the users exist.
			ToId = to;
			FromId = from;
		}

		public DateTime Day
		{
			get { return this.day; }
			set 
            { 
                this.day = DateTimeUtil.ToUtcDT(value);   
            }
		}

		public string Status
		{
			get { return status; }
			set { status = value; }
		}

		public string Memo
		{
			get { return memo; }
			set { memo = value; }
		}
        /// <summary>
        /// To Id
        /// </summary>
		public int ToId
		{
			get { return toId; }
			set { toId = value; }
		}
        /// <summary>
        /// From Id
        /// </summary>
		public int FromId
		{
			get { return fromId; }
			set { fromId = value; }
		}

        /// <summary>
        /// Override to set the model xpath for this type of FollowUpinfo
        /// </summary>
        public override string ModelId
        {
            get
            {
                // Returns the same fixed model key for every instance, replacing whatever the base
                // class supplies.
                return "oe.internalemail";
            }
        }

        #region Utility
		public override string ToString()
		{
			// Needs Document to be set, which the parameterless constructor does not do.
			return Document.Name;
		}

        /// <summary>
        /// AKA Equals
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public override bool Equals(Object obj)
        {
            InternalEmailInfo other = obj as InternalEmailInfo;

            if (other == null) return false;

            // Day.Date drops the time of day. Two messages stamped 09:00 and 17:30 on the same
            // date, with equal Name and the same Document.ID, therefore compare equal. Both sides
            // need a non-null Document.
            return (other.Day.Date.Ticks == this.Day.Date.Ticks
                && other.Name.Equals(this.Name)
                && other.Document.ID.Equals(this.Document.ID));
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public string SentToMessage(IUserMgmtSession userMgmtSession)
		{
            if (userMgmtSession == null) throw new ArgumentNullException("userMgmtSession");

            // If ToId matches no user, the method returns an empty string. Otherwise the result
            // reads "Sent to <FriendlyName> Message: <memo>".
            IUserInfo toUser = userMgmtSession.GetUserByID(ToId);
            if (toUser == null)
                return string.Empty;
            return string.Format("Sent to {0} Message: {1}", toUser.FriendlyName, memo);
		}
        #endregion

        /// <summary>
        /// Display Name, Received and From
        /// </summary>
        public Dictionary<string,string> DisplayProperties
        {
            get 
            {
                // A new dictionary is built on every read, so a caller can change the returned one
                // without affecting this object.
                Dictionary<string,string> displayProps = new Dictionary<string,string>();
                displayProps["Name"] = Name;
                // Day is stored through ToUtcDT and converted back with ToLocalDt for display,
                // then formatted with DATE_FORMAT.
                displayProps["Received"] = DateTimeUtil.ToLocalDt(Day).ToString(DateTimeUtil.DATE_FORMAT);
                // These keys are always present but stay empty here, so consumers can rely on the
                // key set.
                displayProps["Client Name"] = string.Empty;
                displayProps["Case Name"] = string.Empty;

                // The session is resolved again on every read, and each read then makes two user
                // lookups.
                UserMgmtSession usrMgmt = (UserMgmtSession)SessionResolver.Resolve(typeof(UserMgmtSession), "UserMgmtSession"); ;
               
                IUserInfo from = usrMgmt.GetUserByID(this.FromId);
                IUserInfo to = usrMgmt.GetUserByID(this.ToId);
       
                
                // An ID with no matching user shows as an empty string instead of failing.
                displayProps["From"] = from != null ? from.FriendlyName : string.Empty;
                displayProps["To"] = to != null ? to.FriendlyName : string.Empty; ;

                displayProps["Action"] = action;

                return displayProps;
            }
        }
    }
}
