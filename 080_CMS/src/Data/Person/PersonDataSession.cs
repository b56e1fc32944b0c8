/*
 * Hands out one shared PersonDataSession whose create, delete, update and lookup methods pass each
 * call straight through to an IPersonDataSession, which the private constructor sets to a
 * PersonSqlDataSession.
 */
using System.Collections;
using CMS.Business.Person;

namespace CMS.Data.Person
{
	public class PersonDataSession
	{
		public static PersonDataSession Instance
		{
			get {return instance;}
		}

		private IPersonDataSession innerSession;

		/// <summary>
		/// Private so that callers must go through Instance; changing the storage back end means
		/// changing the object created here.
		/// </summary>
		private PersonDataSession()
		{
            this.innerSession = new PersonSqlDataSession();
		}

        public CMS.Business.Person.PersonInfo Create(CMS.Business.Person.PersonInfo person)
        {
            return this.innerSession.Create(person);
        }

        public void Delete(int personID)
        {
            this.innerSession.Delete(personID);
        }

        public void Update(CMS.Business.Person.PersonInfo person)
        {
            this.innerSession.Update(person);
        }

        public CMS.Business.Person.PersonInfo FindByPrimaryKey(int id)
        {
            return this.innerSession.FindByPrimaryKey(id);
        }

        public ArrayList FindAll()
        {
            return this.innerSession.FindAll();
        }

		// singleton pattern--initialized when first loaded
		private static PersonDataSession instance = new PersonDataSession();
	}
}
