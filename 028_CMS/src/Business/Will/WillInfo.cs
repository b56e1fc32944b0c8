using System;
using CMS.Business.Util;

namespace CMS.Business.Will
{
	[Serializable]
	public class WillInfo : InfoBase
	{
		/// <summary>
		/// This is a static field that is not readonly, so any code can change the sentinel value.
		/// </summary>
		public static int INVALID_WILL_ID = -1;

		private int clientID = INVALID_ID;
		/// <summary>
		/// A new will defaults both dates to the moment it is constructed, not to an empty value.
		/// </summary>
		private DateTime	signatureDate = DateTime.Now;
		private string custodian = "";
		private DateTime	probateDate = DateTime.Now;
		private string notes = "";
		private string storage = "";
		private string documentName = "";

		/// <summary>
		/// Constructor
		/// </summary>
		public WillInfo() : base(0, "")
		{
		}

		/// <summary>
		/// Constructor used by Data Session
		/// </summary>
		public WillInfo(int id,
							int clientID,
							string name,
							DateTime signatureDate,
							string custodian,
							DateTime probateDate,
							string notes,
							string storage,
							string documentName) : base(id , name)
		{
			ClientID = clientID;
			SignatureDate = signatureDate;
			Custodian = custodian;
			ProbateDate = probateDate;
			Notes = notes;
			Storage = storage;
			DocumentName = documentName;
		}
		
		/// <summary>
		/// Return the Model Id
		/// </summary>
		public override string ModelId
		{
			get
			{
				return "oe.will";
			}
		}

		public override String ToString()
		{
			// The display text is the will's name only, so two wills with the same name look
			// identical in lists.
			return Name;
		}

		/// <summary>
		/// Getter/Setter property for the Client ID
		/// </summary>
		public int ClientID
		{
			get
			{
				return clientID;
			}
			set
			{
				clientID = value;
			}
		}

		/// <summary>
		/// Getter/Setter property for the SignatureDate
		/// </summary>
		public DateTime SignatureDate
		{
			get
			{
				return signatureDate;
			}
			set
			{
				signatureDate = value;
			}
		}

		/// <summary>
		/// Getter/Setter property for the Custodian
		/// </summary>
		public string Custodian
		{
			get
			{
				return custodian;
			}
			set
			{
				custodian = value;
			}
		}

		/// <summary>
		/// Getter/Setter property for the ProbateDate
		/// </summary>
		public DateTime ProbateDate
		{
			get
			{
				return probateDate;
			}
			set
			{
				probateDate = value;
			}
		}

		/// <summary>
		/// Getter/Setter property for Notes
		/// </summary>
		public string Notes
		{
			get
			{
				return notes;
			}
			set
			{
				notes = value;
			}
		}

		/// <summary>
		/// Getter/Setter property for Storage
		/// </summary>
		public string Storage
		{
			get
			{
				return storage;
			}
			set
			{
				storage = value;
			}
		}

		/// <summary>
		/// Getter/Setter property for DocumentName
		/// </summary>
		public string DocumentName
		{
			get
			{
				return documentName;
			}
			set
			{
				documentName = value;
			}
		}
	}
}
