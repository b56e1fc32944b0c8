/*
 * Declares a parameter view that builds a TrustLedgersReport on request and receives journals for
 * its lookup.
 */
namespace LANBEREX.SmartClient.Accounting.Views.Reports
{
	using System.Collections.Generic;

	using LANBEREX.Infrastructure.Domain;
	using LANBEREX.SmartClient.Accounting.Reports;

	public interface ITrustLedgersReportParameterView
	{
		TrustLedgersReport GetReport();

		void UpdateLookUp(IList<Journal> journals);
	}
}
