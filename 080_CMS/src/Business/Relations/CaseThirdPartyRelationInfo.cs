using CMS.Business.Util;

namespace CMS.Business.Relations
{
	/// <summary>
	/// CaseThirdPartyRelationInfo
	/// </summary>
	public class CaseThirdPartyRelationInfo : InfoBase
	{
		/// <summary>
		/// Carries only the two ids, both 0 after the default constructor. It is not marked
		/// Serializable, unlike the client and contact relation infos.
		/// </summary>
		private int caseID = 0;
		private int thirdPartyID = 0;

		/// <summary>Default constructor</summary>
		public CaseThirdPartyRelationInfo() : base(0, "") { }

		/// <summary>Constructs CaseThirdPartyRelationInfo</summary>
		public CaseThirdPartyRelationInfo(int caseID, int thirdPartyID) 
			: base(0, "")
		{
			this.CaseID = caseID;
			this.ThirdPartyID = thirdPartyID;
		}

		/// <summary>
		/// InfoModel id.
		/// </summary>
		public override string ModelId
		{
			get { return "oe.casethirdpartyrelation"; }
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
		/// Gets or sets the ThirdPartyID.
		/// </summary>
		public int ThirdPartyID 
		{
			get { return thirdPartyID; }
			set { thirdPartyID = value; }
		}
	}
}
