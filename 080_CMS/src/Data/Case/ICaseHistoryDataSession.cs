/*
 * Declares storage for case history entries. Create returns an int. Delete is overloaded to act on
 * a single entry, on a case or on a user. Finders select by history id, case, user, user within a
 * date range, date range, or operation type.
 */
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using System;
using System.Collections;

namespace CMS.Data.Case
{
	public interface ICaseHistoryDataSession
	{
		int Create(CaseHistoryInfo noteInfo);
		void Update(CaseHistoryInfo noteInfo);
		void Delete(CaseHistoryInfo noteInfo);
		void Delete(Business.Case.ICaseInfo caseInfo);
		void Delete(IUserInfo userInfo);
		ICaseHistoryInfo FindByHistoryId(int historyId);
		ArrayList FindByCaseID(int caseID);
		ArrayList FindByUserID(int userID);
		ArrayList FindByUserID(int userID, DateTime start, DateTime end);
		ArrayList FindByDate(DateTime start, DateTime end);
		/// <summary>
		/// Takes only a start date and an operation type string, with no end bound.
		/// </summary>
		ArrayList FindOperationAfterDate(DateTime start, string operationType);
	}
}
