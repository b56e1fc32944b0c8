namespace CMS.Aus.Library.Contants
{
    #region Matter Constants

    /// <summary>
    /// Entity Definition Constants define the key's DD Entities.
    /// </summary>
    public class EntityAttributeNames
    {
        /// <summary>
        /// ID
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// FKID
        /// </summary>
        public const string FKID = "FKID";
        /// <summary>
        /// DisplayName
        /// </summary>
        public const string DisplayName = "DisplayName";
        /// <summary>
        /// Type
        /// </summary>
        public const string Type = "Type";
        /// <summary>
        ///FirstName
        /// </summary>
        public const string FirstName = "First Name";
        /// <summary>
        /// MiddleName
        /// </summary>
        public const string MiddleName = "Middle Name";
        /// <summary>
        /// LastName
        /// </summary>
        public const string LastName = "Last Name";
        /// <summary>
        /// OrganisationName
        /// </summary>
        public const string OrganisationName = "Organisation Name";
        /// <summary>
        /// OrganisationNumber
        /// </summary>
        public const string OrganisationNumber = "Organisation Number";

        /// <summary>
        /// Address
        /// </summary>
        public const string Address = "Address";

        /// <summary>
        /// Contacts
        /// </summary>
        public const string Contacts = "Contacts";

    }

    /// <summary>
    /// Keys for the address child records; they must match the strings used in EntityAddress.
    /// </summary>
    public class EntityAddressAttributeNames
    {
        /// <summary>
        /// ID
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// FKID
        /// </summary>
        public const string FKID = "FKID";

        /// <summary>
        /// AddressType
        /// </summary>
        public const string AddressType = "Address Type";

        /// <summary>
        /// AddressLine
        /// </summary>
        public const string AddressLine = "Address Line";

        /// <summary>
        ///Suburb
        /// </summary>
        public const string Suburb = "Suburb";

        /// <summary>
        /// State
        /// </summary>
        public const string State = "State";

        /// <summary>
        /// PostCode
        /// </summary>
        public const string PostCode = "Post Code";

        /// <summary>
        /// Country
        /// </summary>
        public const string Country = "Country";


    }

    /// <summary>
    /// Keys for the contact child records; they must match the strings used in EntityContact.
    /// </summary>
    public class EntityContactAttributeNames
    {
        /// <summary>
        /// ID
        /// </summary>
        public const string ID = "ID";
        /// <summary>
        /// FKID
        /// </summary>
        public const string FKID = "FKID";

        /// <summary>
        /// ContactType
        /// </summary>
        public const string ContactType = "Contact Type";

        /// <summary>
        /// ContactNumberAddress
        /// </summary>
        public const string ContactNumberAddress = "Contact Number/Address";

    }
    #endregion Matter Constants

}
