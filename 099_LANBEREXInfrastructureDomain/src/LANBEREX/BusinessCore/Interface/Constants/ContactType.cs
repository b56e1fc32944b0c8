/*
 * Lists the kinds of contact detail as string constants, each tagged with an EnumInfo attribute
 * carrying the same text. ContactTypeInfo is the matching EnumInfo wrapper, and its Value returns
 * InternalValue cast to string. That cast throws InvalidCastException when InternalValue holds
 * anything other than a string or null; a null InternalValue comes back as null.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.BusinessCore.Interface.Constants
{
    public class ContactType
    {
        [EnumInfo("Email")]
        public const string Email = "Email";

        [EnumInfo("Home Phone")]
        public const string HomePhone = "Home Phone";

        [EnumInfo("Home Fax")]
        public const string HomeFax = "Home Fax";

        [EnumInfo("Mobile")]
        public const string Mobile = "Mobile";

        [EnumInfo("Work Phone")]
        public const string WorkPhone = "Work Phone";

        [EnumInfo("Work Fax")]
        public const string WorkFax = "Work Fax";

        [EnumInfo("Work Email")]
        public const string WorkEmail = "Work Email";

        [EnumInfo("Home Email")]
        public const string HomeEmail = "Home Email";
    }

    /// <summary>
    /// Contact type wrapper class for MVVM purposes
    /// </summary>
    public class ContactTypeInfo : EnumInfo
    {
        public new string Value
        {
            get { return (string) InternalValue; }
        }
    }
}
