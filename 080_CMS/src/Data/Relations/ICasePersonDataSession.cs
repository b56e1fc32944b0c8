/*
 * Declares storage for links from cases to persons. Each link is identified by case id, person id
 * and a relation string, and Delete needs all three.
 */
using System.Collections;
using CMS.Business.Relations;

namespace CMS.Data.Relations
{
	public interface ICasePersonDataSession
	{
		CasePersonRelationInfo Create(int caseID, int personID, string relation);
		void Delete(int caseID, int personID, string relation);
		ArrayList FindByCaseID(int caseID);
		ArrayList FindByPersonID(int personID);
	}//End of ICasePersonDataSession
}//End of namespace
