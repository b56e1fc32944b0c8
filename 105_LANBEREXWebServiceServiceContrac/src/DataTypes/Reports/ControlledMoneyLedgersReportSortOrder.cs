/*
 * Sort orders for the controlled money ledgers report; MatterNumber is zero.
 */
namespace LANBEREX.WebService.ServiceContracts.DataTypes.Reports
{
	public enum ControlledMoneyLedgersReportSortOrder
	{
		MatterNumber, ClientName
	}

}
