/*
 * Wraps a Contact to give it a display string and checks that its two required fields are filled
 * in.
 */
namespace LANBEREX.SmartClient.BusinessCore.BusinessEntities
{
	using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

	public class FormattedContact : ContactDecorator
	{
		public FormattedContact()
			: this(new LANBEREX.Infrastructure.Domain.Contact()) { }

		public FormattedContact(LANBEREX.Infrastructure.Domain.Contact inner) : base(inner) { }

		/// <summary>
		/// For example, a ContactType of "Email" and a Value of "a@b" give "Email: a@b".
		/// </summary>
		public string DisplayName { get { return ContactType + ": " + Value; } }

		public override string ToString()
		{
			return DisplayName;
		}

		protected override bool OnValidate()
		{
			// Old errors are cleared first so fields that are now filled lose their messages. Both
			// fields are always checked, so a contact missing both gets two errors and returns
			// false.
			ClearErrors();
			var isValid = true;

			// Value
			if (string.IsNullOrEmpty(Value))
			{
				SetPropertyError("Value", "Please enter some contact data.");
				isValid = false;
			}
            
			// ContactType
			if (string.IsNullOrEmpty(ContactType))
			{
				SetPropertyError("ContactType", "Please specify what type of contact this is.");
				isValid = false;
			}

			return isValid;
		}
	}
}
