using CMS.Business.DataDriven.Case;

namespace CMS.Business.DataDriven
{
	/// <summary>
	/// Defines aptitude to retrieve and update case info until its normal processing.
	/// </summary>
	public interface ICaseRetrieveHook
	{
		/// <summary>
		/// Retrieves case info and updates it while it has not been normally processed.
		/// </summary>
		/// <param name="caseInfo">Case info to be updated.</param>
		void Update(IDataDrivenCaseInfo caseInfo);
	}
}
