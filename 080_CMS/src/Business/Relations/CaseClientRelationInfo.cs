using System;
using CMS.Business.Util;

namespace CMS.Business.Relations
{
	/// <summary>
	/// CaseClientRelationInfo
	/// </summary>
	[Serializable]
	public class CaseClientRelationInfo : InfoBase
	{
		/// <summary>
		/// The default constructor leaves both ids at 0 and Constraint empty. The setters accept
		/// any value, including null.
		/// </summary>
		private int caseID = 0;
		private int clientID = 0;
		private string constraint = "";

		/// <summary>Default constructor</summary>
		public CaseClientRelationInfo() : base(0, "") { }

		/// <summary>Constructs CaseClientRelationInfo</summary>
		public CaseClientRelationInfo(int caseID, int clientID, string constraint) 
			: base(0, "")
		{
			this.CaseID = caseID;
			this.ClientID = clientID;
			this.Constraint = constraint;
		}

		/// <summary>
		/// InfoModel id.
		/// </summary>
		public override string ModelId
		{
			// Fixed per class, so every instance reports this model id whatever its ids.
			get { return "oe.caseclientrelation"; }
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
		/// Gets or sets the ClientID.
		/// </summary>
		public int ClientID 
		{
			get { return clientID; }
			set { clientID = value; }
		}

		/// <summary>
		/// Gets or sets the relation description.
		/// </summary>
		public string Constraint 
		{
			get { return constraint; }
			set { constraint = value; }
		}
	}
}
