using System;
using System.Collections;
using CMS.Business.Case;
using CMS.Business.Exceptions;
using CMS.Business.Util;

namespace CMS.Business.Relations
{
	/// <summary>
	/// Object that contain email information about the case/contact relationship
	/// </summary>
	[Serializable]
	public class EmailDetails
	{
		/// <summary>
		/// Handlers are not serialized, so a deserialized copy starts with no subscribers and its
		/// setters just store the value.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler RecipientChanged;

		/// <summary>Full name</summary>
		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>Email address</summary>
		public string Email
		{
			// Setting Email later does not recompute Domain; only the constructors derive it.
			get { return email; }
			set { email = value; }
		}

		/// <summary>Email domain</summary>
		public string Domain
		{
			get { return domain; }
			set { domain = value; }
		}

		/// <summary>Order</summary>
		public int? Order
		{
			get { return order; }
			set { order = value; }
		}

		/// <summary>
		/// Relationship between this person and the others in the Case.
		/// For example, this person could be 'Daughter' or 'Case Manager'
		/// </summary>
		public string Relationship
		{
			get { return relationship; }
			set { relationship = value;  }
		}

		public bool To
		{
			get { return to; }
			set 
			{
				// The event fires on every set, even when the value is unchanged. To, Cc and Bcc
				// all raise the same event with empty args.
				to = value;
				if (RecipientChanged != null)
				{
					RecipientChanged(this, EventArgs.Empty);
				}
			}
		}

		public bool Cc
		{
			get { return cc; }
			set 
			{
				cc = value;
				if (RecipientChanged != null)
				{
					RecipientChanged(this, EventArgs.Empty);
				}
			}
		}

		public bool Bcc
		{
			get { return bcc; }
			set 
			{
				bcc = value;
				if (RecipientChanged != null)
				{
					RecipientChanged(this, EventArgs.Empty);
				}
			}
		}

		private EmailRecipientType type = EmailRecipientType.Client;
		private string name = string.Empty, email = string.Empty, domain = string.Empty;
		/// <summary>
		/// Only the constructor that takes an order sets it; the others leave it null.
		/// </summary>
		private int? order = null;
		private string relationship = string.Empty;
		private bool to = false;
		private bool cc = false;
		private bool bcc = false;

		/// <summary>Constructs EmailDetails object</summary>
		public EmailDetails(string name, string email, EmailRecipientType recipientType)
		{
			this.name = name;
			this.email = email;
			this.type = recipientType;
			// generate domain
			int atIndex = email.IndexOf("@");
			// email must not be null, or IndexOf throws. The domain is the text between the '@'
			// and the first '.' after it. With '@' at index 3 and the next '.' at index 9,
			// Substring(4, 5) yields the five characters between them. With no '@', or no '.'
			// after it, Domain is empty.
			int dotIndex = atIndex != -1 ? email.IndexOf(".", atIndex) : -1;
			this.domain = atIndex != -1 && dotIndex>atIndex ? email.Substring(atIndex + 1, dotIndex-(atIndex+1)) : string.Empty;
		}

		/// <summary>Constructs EmailDetails object with order by</summary>
		public EmailDetails(string name, string email, int? order, EmailRecipientType recipientType)
		{
			this.name = name;
			this.email = email;
			this.order = order;
			this.type = recipientType;
			// generate domain
			int atIndex = email.IndexOf("@");
			int dotIndex = atIndex != -1 ? email.IndexOf(".", atIndex) : -1;
			this.domain = atIndex != -1 && dotIndex>atIndex ? email.Substring(atIndex + 1, dotIndex-(atIndex+1)) : string.Empty;
		}

		/// <summary>Constructs EmailDetails object with relationship</summary>
		public EmailDetails(string name, string email, EmailRecipientType recipientType, string relationship)
		{
			this.name = name;
			this.email = email;
			this.type = recipientType;
			// generate domain
			int atIndex = email.IndexOf("@");
			int dotIndex = atIndex != -1 ? email.IndexOf(".", atIndex) : -1;
			this.domain = atIndex != -1 && dotIndex>atIndex ? email.Substring(atIndex + 1, dotIndex-(atIndex+1)) : string.Empty;
			// Relationship is set only by this constructor; the others keep it empty.
			this.relationship = relationship;
		}

		/// <summary>Default constructor</summary>
		public EmailDetails() { }
	}

	/// <summary>
	/// CaseContactRelationInfo
	/// </summary>
	[Serializable]
	public class CaseContactRelationInfo : InfoBase
	{
		private int caseID = 0;
		/// <summary>
		/// Not set by any constructor. Case and CaseID are independent, and nothing keeps them in
		/// agreement.
		/// </summary>
		private ICaseInfo caseInfo = null;
		private int contactID = 0;
		private string constraint = "";
		private string caseReference = "";
		private string _comment = "";

		/// <summary>Default constructor</summary>
		public CaseContactRelationInfo() : base(0, "") { }

		/// <summary>Constructs CaseContactRelationInfo</summary>
		public CaseContactRelationInfo(int caseID, int contactID, string constraint, string caseReference,string comment) 
			:	base(0, "")
		{
			this.CaseID = caseID;
			this.ContactID = contactID;
			this.Constraint = constraint;
			this.CaseReference = caseReference;
			// Written to the field directly, with the same effect as the Comment setter.
			this._comment = comment;
		}

		/// <summary>
		/// InfoModel id.
		/// </summary>
		public override string ModelId
		{
			get { return "oe.casecontactrelation"; }
		}

		/// <summary>
		/// Gets or sets the CaseID.
		/// </summary>
		public int CaseID 
		{
			get { return caseID; }
			set { caseID = value; }
		}

		/// <summary>
		/// Gets or sets the Case.
		/// </summary>
		public ICaseInfo Case
		{
			get { return this.caseInfo; }
			set { this.caseInfo = value; }
		}

		/// <summary>
		/// Gets or sets the ContactID.
		/// </summary>
		public int ContactID 
		{
			get { return contactID; }
			set { contactID = value; }
		}

		/// <summary>
		/// Gets or sets the relation description.
		/// </summary>
		public string Constraint 
		{
			get { return constraint; }
			set { constraint = value; }
		}

		
		public string CaseReference
		{
			get {	return caseReference;	}
			set {	caseReference = value;	}
		}

		public string Comment
		{
			get { return _comment; }
			set { _comment = value; }
		}
	}
		
	#region CaseContactRelationIterator
	/// <summary>
	/// CaseContactRelationIterator
	/// </summary>
	public class CaseContactRelationIterator : IteratorBase
	{
		/// <summary>
		/// Wraps the given list for iteration through IteratorBase.
		/// </summary>
		public CaseContactRelationIterator(ArrayList caseContactRelations) : base(caseContactRelations) { }
	}
	#endregion 
}
