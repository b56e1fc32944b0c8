using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Configuration
{
	/// <summary>
	/// How billing is split among people or divisions.
	/// </summary>
	public enum BillingAllocationMethod
	{
		Single,
		FeeEarner,
		ActingPerson,
		ResponsiblePerson,
		Division
	}

	public enum MatterCostCentreTarget
	{
		ResponsiblePerson,
		ActingPerson,
		Division,
		Client,
		Matter,
		// 107's purchase screen: a line's cost centre is the line's own
		Disbursement,
		// 107's office payment: the cost centre of the accounting (billing) matter
		BillingMatter
	}
}
