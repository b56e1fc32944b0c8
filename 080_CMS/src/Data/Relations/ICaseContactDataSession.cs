/*
 * Declares storage for links from cases to contacts. Each link carries a constraint, a case
 * reference and a comment. FindByCaseID returns the contacts as data-driven info objects rather
 * than relation records.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Relations;

namespace CMS.Data.Relations
{
	public interface ICaseContactDataSession
	{
		CaseContactRelationInfo Create(int caseID, int contactID, string constraint, string caseReference, string comment);
		void Delete(int caseID, int contactID);
		void Delete(int caseID, string constraint);
		List<IDataDrivenInfo> FindByCaseID(int caseID, string constraint);
	}//End of ICaseContactDataSession
}//End of namespace
