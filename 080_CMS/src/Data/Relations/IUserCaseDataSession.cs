/*
 * Declares storage for user-to-case relation records: add, remove, bulk removal by user or case,
 * and a membership check. Lookups return relation records, or cases through FindCasesForUserID.
 */
using System.Collections;
using CMS.Business.Relations;

namespace CMS.Data.Relations
{
	public interface IUserCaseDataSession
	{
		void Create(UserCaseRelationInfo relation);
		void Delete(UserCaseRelationInfo relation);
		void DeleteByUserID(int userID);
		void DeleteByCaseID(int caseID);
		bool Contains(UserCaseRelationInfo relation);
		ArrayList FindByUserID(int userID);
		ArrayList FindByCaseID(int caseID);
		ArrayList FindCasesForUserID(int userID);
	}//End of IUserCaseDataSession
}//End of namespace
