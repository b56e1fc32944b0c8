using CMS.Business.Util;

namespace CMS.Business.DataDriven.Case
{
	/// <summary>
	/// Summary description for ICaseHistoryMgmtSession.
	/// </summary>
	public interface ICaseHistoryMgmtSession
	{
		string Name { get; }

		/// <summary>
		/// The returned integer is the identifier given to the new entry, and FindByHistoryId looks
		/// the entry up again by that same value.
		/// </summary>
		int AddCaseHistory(
			CaseHistoryInfo historyInfo
			);

		void UpdateCaseHistory(
			CaseHistoryInfo historyInfo
			);

		void RemoveCaseHistory(
			CaseHistoryInfo noteInfo
			);

		/// <summary>
		/// These overloads clear history by case or by user, so removing a case or a user can also
		/// remove every history entry that names it.
		/// </summary>
		void RemoveCaseHistory(
			Business.Case.ICaseInfo caseInfo
			);

		void RemoveCaseHistory(
			Business.User.IUserInfo userInfo
			);

		/// <summary>
		/// Find a case history item by its unique identifier
		/// </summary>
		ICaseHistoryInfo FindByHistoryId(int historyId);
		}
	}
