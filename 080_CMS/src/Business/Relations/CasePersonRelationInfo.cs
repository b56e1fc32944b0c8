using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.Relations
{
	/// <summary>
	/// CasePersonRelationInfo
	/// </summary>
	public class CasePersonRelationInfo : InfoBase
	{
		/// <summary>
		/// Unlike CaseClientRelationInfo and CaseContactRelationInfo, this class is not marked
		/// Serializable.
		/// </summary>
		private int caseID = 0;
		private int personID = 0;
		/// <summary>
		/// Relation starts null, unlike the empty Constraint of the client and contact relation
		/// types.
		/// </summary>
		private string relation = null;

		/// <summary>Default constructor</summary>
		public CasePersonRelationInfo() : base(0, "") { }

		/// <summary>Constructs CasePersonRelationInfo</summary>
		public CasePersonRelationInfo(int caseID, int personID, string relation) 
			: base(0, "")
		{
			this.CaseID = caseID;
			this.PersonID = personID;
			this.Relation = relation;
		}

		/// <summary>
		/// InfoModel id.
		/// </summary>
		public override string ModelId
		{
			get { return "oe.caseperson"; }
		}

		/// <summary>
		/// Gets or sets the CaseID.
		/// </summary>
		public int CaseID 
		{
			get { return this.caseID; }
			set { this.caseID = value; }
		}

		/// <summary>
		/// Gets or sets the PersonID.
		/// </summary>
		public int PersonID 
		{
			get { return this.personID; }
			set { this.personID = value; }
		}

		/// <summary>
		/// Gets or sets the relation description.
		/// </summary>
		public string Relation 
		{
			get { return this.relation; }
			set { this.relation = value; }
		}
	}
}
