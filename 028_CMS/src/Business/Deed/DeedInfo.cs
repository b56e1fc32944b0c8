/*
 * Holds one deed record's values on top of the id and name kept by InfoBase: the client, three
 * dates, the transferor, fee amounts, notes, disposal and storage text, and the archived
 * document's file name. DeedMgmtSession passes instances to the data session. It uses ClientID, ID
 * and DocumentName to place the deed's file in the archive. Every property is a plain get/set with
 * no checks. The class is marked serializable, so an instance can be serialized as a whole.
 */
#region Using directives

using System;
using CMS.Business.Util;

#endregion

namespace CMS.Business.Deed
{

	/// <summary>
	/// Simple data holder for deed records.
	/// </summary>
	[Serializable()]
	public class DeedInfo : InfoBase
	{
		/// <summary>
		/// Sentinel value of -1 for a deed that has no stored id.
		/// </summary>
		public static int INVALID_DEED_ID = -1 ;

		#region Member
		/// <summary>
		/// Starts at the inherited INVALID_ID until a client is assigned.
		/// </summary>
		private int clientID = INVALID_ID ;
		/// <summary>
		/// Each date defaults to the moment the object is built, so a new record shows the current
		/// time until a date is set.
		/// </summary>
		private DateTime instructionDate = System.DateTime.Now ;
		private DateTime registrationDate = System.DateTime.Now ;
		/// <summary>
		/// Text fields start as empty strings, so a default-built deed holds no null strings.
		/// </summary>
		private string transferorName = "" ;
		private DateTime lodgmentDate = System.DateTime.Now ;
		/// <summary>
		/// Amounts are kept as free text; nothing here parses or checks them.
		/// </summary>
		private string stampDuty = "" ;
		private string registrationFees = "" ;
		private string notes = "" ;
		private string documentDisposal = "" ;
		private string storage = "" ;
		private string documentName = "" ;
		#endregion

		#region Constructors / Finaliser
		/// <summary>
		/// Builds an empty deed with id 0 and an empty name; all other fields keep their defaults.
		/// </summary>
		public DeedInfo() : base(0,"") {}

		public DeedInfo(int id, 
						int clientID, 
						string name, 
						DateTime instructionDate, 
						DateTime registrationDate, 
						string transferorName, 
						DateTime lodgmentDate, 
						string stampDuty,
						string registrationFees, 
						string notes, 
						string documentDisposal, 
						string storage, 
						string documentName)
			: base(id,name)
		{
			// Some values go through properties and others straight to fields; the setters only
			// assign, so the result is the same. A null string argument is stored as null,
			// replacing the empty default.
			ClientID = clientID;
			InstructionDate = instructionDate;
			this.registrationDate = registrationDate;
			this.transferorName = transferorName;
			this.lodgmentDate = lodgmentDate;
			StampDuty = stampDuty;
			RegistrationFees = registrationFees;
			Notes = notes;
			DocumentDisposal = documentDisposal;
			Storage = storage;
			DocumentName = documentName;
		}
		#endregion

		#region Properties

		/// <summary>
		/// Fixed model identifier reported for every deed.
		/// </summary>
		public override string ModelId => "oe.deed";

		/// <summary>
		/// Used for combo-boxes etc.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}

		public int ClientID 
		{ 
			get 
			{
				return clientID;
			}
			set
			{
				this.clientID = value;
			}
		}

		public DateTime InstructionDate
		{
			get
			{
				return this.instructionDate;
			}
			set
			{
				this.instructionDate = value;
			}
		}

		public DateTime RegistrationDate
		{
			get
			{
				return this.registrationDate;
			}
			set
			{
				this.registrationDate = value;
			}
		}

		public string TransferorName
		{
			get
			{
				return this.transferorName;
			}
			set
			{
				this.transferorName = value;
			}
		}

		public DateTime LodgmentDate
		{
			get
			{
				return this.lodgmentDate;
			}
			set
			{
				this.lodgmentDate = value;
			}
		}

		public string StampDuty
		{
			get
			{
				return this.stampDuty;
			}
			set
			{
				this.stampDuty = value;
			}
		}

		public string RegistrationFees
		{
			get
			{
				return this.registrationFees;
			}
			set
			{
				this.registrationFees = value;
			}
		}
		
		public string Notes
		{
			get
			{
				return this.notes;
			}
			set
			{
				this.notes = value;
			}
		}

		public string DocumentDisposal 
		{ 
			get 
			{
				return this.documentDisposal;
			}
			set
			{
				this.documentDisposal = value;
			}
		}
		
		public string Storage
		{ 
			get 
			{
				return this.storage;
			}
			set
			{
				this.storage = value;
			}
		}
		
		public string DocumentName
		{ 
			get 
			{
				return this.documentName;
			}
			set
			{
				this.documentName = value;
			}
		}
		
		#endregion
	}
}
