using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
	/// <summary>
	/// Clear is a filter choice meaning all approvers, not a real approver.
	/// </summary>
	public enum ChequeRequisitionApprover
	{
		[EnumInfo("Responsible Person")]
		ResponsiblePerson,
		[EnumInfo("Acting Person")]
		ActingPerson,
		[EnumInfo("Custom")]
		Custom,
		[EnumInfo("--All Approvers--")]
		Clear,
		// approvers of another version, which its screens test for
		Matter,
		SeniorMatterPartner,
		MatterSupervisor
	}
}
