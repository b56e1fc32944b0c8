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
		Matter
	}
}
