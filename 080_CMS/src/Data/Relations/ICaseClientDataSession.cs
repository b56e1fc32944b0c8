/*
 * Declares storage for links between cases and clients, each tagged with a constraint string. A
 * link can be removed on its own or by case and constraint, and GetCaseCount counts cases by
 * client.
 */
using System.Collections;
using CMS.Business.Relations;

namespace CMS.Data.Relations
{
	public interface ICaseClientDataSession
	{
		CaseClientRelationInfo Create(int caseID, int clientID, string constraint);
		void Delete(int caseID, int clientID);
		void Delete(int caseID, string constraint);
		ArrayList FindByCaseID(int caseID, string constraint);
		ArrayList FindByClientID(int clientID);
		int GetCaseCount(int clientID);
	}//End of ICaseClientDataSession
}//End of namespace
