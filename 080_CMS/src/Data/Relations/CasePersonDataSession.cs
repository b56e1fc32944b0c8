/*
 * Exposes one shared object that forwards each case-person relation call unchanged to a
 * CasePersonSqlDataSession.
 */
using System.Collections;

namespace CMS.Data.Relations
{
	public class CasePersonDataSession : ICasePersonDataSession
	{
		#region singleton
		///<summary>
		/// really this needs to be a session object gotten from a factory
		///</summary>
		public static CasePersonDataSession Instance
		{
			get
			{
				return instance;
			}
		}
		private static CasePersonDataSession instance = new CasePersonDataSession();
		#endregion

		/// <summary>
		/// Set once in the private constructor and never replaced, so every call made through
		/// Instance reaches the same SQL session.
		/// </summary>
		private ICasePersonDataSession innerSession = null;

		private CasePersonDataSession()
		{
			innerSession = new CasePersonSqlDataSession();
		}

		public CMS.Business.Relations.CasePersonRelationInfo Create(int caseID, int personID, string relation)
		{
			return innerSession.Create(caseID, personID, relation);	
		}

		public void Delete(int caseID, int personID, string relation)
		{
			innerSession.Delete(caseID, personID, relation);	
		}

		public ArrayList FindByCaseID(int caseID)
		{
			return innerSession.FindByCaseID(caseID);
		}

		public ArrayList FindByPersonID(int personID)
		{
			return innerSession.FindByPersonID(personID);
		}
	}
}
