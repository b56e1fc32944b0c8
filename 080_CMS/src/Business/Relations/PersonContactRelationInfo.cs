/*
 * Serializable relation that links a person ID and a contact ID to the person's reference string,
 * under model ID "oe.personcontactrelation". Both constructors give InfoBase ID 0 and an empty
 * name. The IDs default to 0 and the reference to an empty string, and the setters store any value
 * without checks.
 */
using System;

using CMS.Business.Util;

namespace CMS.Business.Relations
{
	[Serializable()]
	public class PersonContactRelationInfo : InfoBase
	{
		private int personID = 0;
		private int contactID = 0;
		private string personReference = "";

		public PersonContactRelationInfo() : base(0, "")
		{		
		}

		public PersonContactRelationInfo(int personID, int contactID, string personReference) : base(0, "")
		{
			this.PersonID = personID;
			this.ContactID = contactID;
			this.PersonReference = personReference;
		}

        public override string ModelId => "oe.personcontactrelation";

		#region getter setter

		public int PersonID
		{
			get
			{
				return personID;
			}
			set 
			{
				personID = value;
			}
		}

		public int ContactID
		{
			get
			{
				return contactID;
			}
			set 
			{
				contactID = value;
			}
		}

		public string PersonReference
		{
			get
			{
				return personReference;
			}
			set 
			{
				personReference = value;
			}
		}

		#endregion
	}
}
