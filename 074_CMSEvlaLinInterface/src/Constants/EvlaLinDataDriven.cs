/*
 * Holds the string keys, attribute lists and notification names the integration uses to read and
 * write data-driven records for entities, prospects, clients, users, addresses, contacts, matters,
 * parties and documents. Each class groups the keys for one kind of record. Several classes share
 * the same literals, such as ID and cloud.uniqueid, so a lookup through either class gives the
 * same key. Where a class has both a full list and a mandatory list, the mandatory list is a
 * subset of the full one. The arrays are shared mutable instances, so a caller that writes into
 * one changes it for every other reader.
 */
namespace CMS.EvlaLin.Interface.Constants
{
    public class DocDataDrivenConstants
    {
        /// <summary>
        /// The ACL role name and DefaultUserName are fixed literals and are not read from
        /// configuration.
        /// </summary>
        public const string ACLGuidRole = "ACLGuid";
        public const string DefaultUserName = "Jalravel";
    }

    public class DocEntityConstants
    {
        /// <summary>
        /// Most entity keys use the oe.ent prefix, but ID, Email, OtherEmail, Notes,
        /// PreferredCommunication and Summary are bare names.
        /// </summary>
        public const string ID = "ID";
        public const string Timestamp = "oe.timestamp";
        public const string EntityType = "oe.ent.type";
        public const string Title = "oe.ent.title";
        public const string FirstName = "oe.ent.fname";
        public const string MiddleName = "oe.ent.mname";
        public const string LastName = "oe.ent.lname";
        public const string Initials = "oe.ent.initials";
        public const string PreferredName = "oe.ent.prefname";
        public const string Salutation = "oe.ent.sal";
        public const string OrganisationName = "oe.ent.orgname";
        public const string OrganisationNumber = "oe.ent.orgnum";
        public const string OrganisationType = "oe.ent.orgtype";
        public const string PreferredCommunication = "preferredCommunication";
        public const string Addresses = "oe.ent.addr.list";
        public const string Contacts = "oe.ent.contacts.list";
        public const string Email = "email";
        public const string OtherEmail = "otheremail";
        public const string Notes = "Notes";
        /// <summary>
        /// The value is the same as DocClientConstants.UniqueID, DocCommonConstants.UniqueID and
        /// DocMatterConstants.UniqueIDRole, so all of them name one attribute.
        /// </summary>
        public const string UniqueID = "cloud.uniqueid";
        /// <summary>
        /// Summary is a static field rather than a const, so it can be reassigned at run time and
        /// cannot be used where a constant expression is required.
        /// </summary>
        public static string Summary = "Summary";
        /// <summary>
        /// Attributes covers the core entity fields, including the address and contact list keys.
        /// It leaves out Email, OtherEmail, Notes, UniqueID and Summary, so code that iterates it
        /// never sees those keys.
        /// </summary>
        public static string[] Attributes = new string[] { ID, Timestamp, PreferredCommunication, EntityType, Title, FirstName,
                                                MiddleName, LastName, Initials, PreferredName, Salutation, OrganisationName, OrganisationNumber, 
                                                OrganisationType, Addresses, Contacts};
    }

    public class DocProspectConstants
    {
        public const string ID = "ID";
        public const string Timestamp = "Timestamp";
        public const string Entity = "Entity";
        public const string Name = "Name";
        /// <summary>
        /// The value is copied from DocClientConstants when this type initializes, which forces
        /// that class's static initializer to run first; the result is cloud.uniqueid.
        /// </summary>
        public static readonly string UniqueID = DocClientConstants.UniqueID;
        /// <summary>
        /// AllAttributes can name CreatedDate and ModifiedDate before they are declared because
        /// they are consts fixed at compile time, so static initialization order does not matter
        /// here. Unlike the other prospect keys, their values contain spaces.
        /// </summary>
        public static string[] AllAttributes = new string[] { ID, Timestamp, Entity, Name, CreatedDate, ModifiedDate };
        public static string[] MandatoryAttributes = new string[]{ID, Timestamp, Entity};
        public const string CreatedDate = "Created Date";
        public const string ModifiedDate = "Modified Date";
    }
    public class DocClientConstants
    {
        public const string ID = "ID";
        public const string Timestamp = "Timestamp";
        /// <summary>
        /// Entity maps to the label Client Name, not to the Entity key that prospects and parties
        /// use, so code shared between client and prospect records must pick the key per class.
        /// </summary>
        public const string Entity = "Client Name";
        public const string Parties = "Parties";
        public const string Notes = "Notes";
        public const string Reference = "Reference";
        public const string Introducer = "Introducer";
        public const string BillingAttentionOf = "BillingAttentionOf";
        public const string BillingContact = "BillingContact";
        public const string IntroductionDate = "IntroductionDate";
        public const string MarketingSource = "MarketingSource";
        public const string AttractsIntroductionBonus = "AttractsIntroductionBonus";
        public const string ClientPartner = "ClientPartner";
        public const string CreditRating = "CreditRating";
        public static readonly string UniqueID = "cloud.uniqueid";
        /// <summary>
        /// AllAttributes omits Parties, Notes and ClientPartner. MandatoryAttributes is a subset of
        /// it that adds Reference to the three keys prospects also require.
        /// </summary>
        public static string[] AllAttributes = new string[] { ID, Timestamp, Entity, Reference, Introducer, IntroductionDate, BillingAttentionOf, BillingContact,                                                   MarketingSource, AttractsIntroductionBonus, CreditRating};
        public static string[] MandatoryAttributes = new string[] { ID, Timestamp, Entity, Reference};
    }

    public class DocUserConstants
    {
        /// <summary>
        /// User keys use the oe.usr prefix. DISPLAYNAME maps to oe.usr.fname and FIRSTNAME to
        /// oe.usr.firstname, so these are two different attributes.
        /// </summary>
        public const string FIRSTNAME = "oe.usr.firstname";
        public const string LASTNAME = "oe.usr.lastname";
        public const string MIDDLENAME = "oe.usr.middlename";
        public const string DISPLAYNAME = "oe.usr.fname";
        public const string EMAIL = "oe.usr.email";
        public const string DIRECTLINE = "oe.usr.directline";
        public const string FAX = "oe.usr.fax";
        public const string POSITION = "oe.usr.position";
        public const string DEPARTMENT = "oe.usr.department";
        public const string REFERENCE = "oe.usr.reference";
        public const string CREDITCONTROLLER = "oe.usr.creditcontroller";
        public const string IMANAGEALIAS = "oe.usr.imanagealias";
        public const string IMANAGEUSERID = "oe.usr.imanageuserid";
    }
    public class DocAddressConstants
    {
        /// <summary>
        /// Address keys mix prefixed keys with plain labels. AttentionOf, AddressLine, AddressLine3
        /// and CityTown are bare text, while Suburb, State and PostCode reuse the numbered keys
        /// oe.pc.addr3 to oe.pc.addr5.
        /// </summary>
        public const string AttentionOf = "attentionof";
        public const string AddressType = "oe.pc.addrtype";
        public const string AddressLine = "longaddressline";
        public const string AddressLine1 = "oe.pc.addr1";
        public const string AddressLine2 = "oe.pc.addr2";
        public const string AddressLine3 = "Address Line 3";
        public const string CityTown = "City/Town";
        public const string Suburb = "oe.pc.addr3";
        public const string State = "oe.pc.addr4";
        public const string PostCode = "oe.pc.addr5";
        public const string Country = "oe.pc.addrcountry";
        /// <summary>
        /// The mandatory list requires type, suburb, state, postcode and country but neither street
        /// line, so an address holding only those five keys passes a check against it.
        /// </summary>
        public static string[] MandatoryAttributes = new string[] { AddressType, Suburb, State, PostCode, Country };
    }

    public class DocSqlClassNames
    {
        /// <summary>
        /// The values are bare class names with no namespace.
        /// </summary>
        public const string SmallDateTimeType = "SmallDateTimeSqlTypeFactory";
        public const string StringType = "StringSqlTypeFactory";
        public const string UserSqlType = "UserSqlTypeFactory";
        public const string DecimalSqlType = "DecimalSqlTypeFactory";
    }

    public class DocContactConstants
    {
        /// <summary>
        /// Contact keys use the oe.ent.cd prefix except IsPreferred, which is the plain
        /// preferredNumber; Attributes lists all three.
        /// </summary>
        public const string ContactType = "oe.ent.cd.type";
        public const string Details = "oe.ent.cd.summary";
        public const string IsPreferred = "preferredNumber";
        public static string[] Attributes = new string[] {ContactType, Details, IsPreferred};
    }

    public class DocMatterConstants
    {
        /// <summary>
        /// Several constant names differ from their stored keys; for example, MatterNumberRole
        /// holds Reference and ResponsiblePerson holds FeeEarner.
        /// </summary>
        public const string IDRole = "ID";
        public const string NameRole = "matterName";
        public const string MatterNumberRole = "Reference";
        public const string ResponsiblePerson = "FeeEarner";
        public const string ActingPerson = "ActingPerson";
        public const string AssistingPersonRole = "assistingPerson";
        public const string DivisionRole = "division";
        public const string CommentRole = "Comment";
        public const string EstimatedFeesRole = "accounts.estimatedfees";
        public const string EstimatedDisbursementsRole = "accounts.estimateddisbursements";
        public const string StatusRole = "accounts.status";
        public const string MatterCategoryRole = "matterCategory";
        /// <summary>
        /// BillingEntity uses the same BillingContact key as DocClientConstants, and
        /// BillingAttentionOf also matches the client key.
        /// </summary>
        public const string BillingEntity = "BillingContact";
        public const string BillingAttentionOf = "BillingAttentionOf";
        public const string Parties = "Parties";
        public const string DateArchivedRole = "dateArchived";
        public const string ClientReferenceRole = "MatterClientFileNumber";
        public const string UniqueIDRole = "cloud.uniqueid";
        public const string DebtorStatus = "DebtorStatus";
        /// <summary>
        /// The mandatory and optional role lists share no entries. MatterCategoryRole,
        /// BillingEntity and DebtorStatus appear in neither list.
        /// </summary>
        public static string[] MandatoryAttributeRoles = new string[] { IDRole, NameRole, DivisionRole, MatterNumberRole, ResponsiblePerson, ActingPerson, AssistingPersonRole, CommentRole, StatusRole, EstimatedFeesRole, EstimatedDisbursementsRole, Parties};
        public static string[] OptionalAttributeRoles = new string[] { DateArchivedRole, ClientReferenceRole, BillingAttentionOf, UniqueIDRole};
    }
    public class DocCommonConstants
    {
        /// <summary>
        /// Each common key equals the matching key in the more specific classes above.
        /// </summary>
        public const string ID = "ID";
        public const string Name = "Name";
        public const string UniqueID = "cloud.uniqueid";
    }
    public class DocPartyConstants
    {
        public const string PartyRoleAttributeName = "Roles";
        public const string EntityAttributeName = "Entity";
    }

    public class DocDocumentConstants
    {
        /// <summary>
        /// Name and UniqueID are static readonly, so they are fixed at type initialization rather
        /// than at compile time; UniqueID takes the client value cloud.uniqueid.
        /// </summary>
        public static readonly string Name = "Name";
        public static readonly string UniqueID = DocClientConstants.UniqueID;
        public const string FKInfoId = "oe.doc.infoid";
        public const string SharedOnPortal = "Shared on Client Portal";
    }

    public class DocEntityContextConstants
    {
        public const string RoleAttributeName = "Role";
    }

    public class C1MatterConstants
    {
        /// <summary>
        /// The category key here is the plural MatterCategories, not the matterCategory role used
        /// by DocMatterConstants.
        /// </summary>
        public const string MatterCategory = "MatterCategories";
        public const string MatterInstance = "MatterInstance";
        public const string Timestamp = "Timestamp";
    }

    public class NotificationClassNames
    {
        public const string All = "All";

        /// <summary>
        /// These names come from NotificationClass enum members through ToString, which yields the
        /// member name text, for example CLIENT. Because they are static readonly, they are set at
        /// type initialization and cannot be used as case labels or attribute arguments.
        /// EntityChanged, ProspectChanged and ConflictCheckChanged are uppercase literals in the
        /// same style.
        /// </summary>
        public static readonly string ClientChanged = Business.Notification.NotificationClass.CLIENT.ToString();
        public static readonly string MatterChanged = Business.Notification.NotificationClass.CASE.ToString();
        public static readonly string EntityChanged = "ENTITY";
        public static readonly string ProspectChanged = "PROSPECT";
        public static readonly string ConflictCheckChanged = "CONFLICTCHECK";
        public static readonly string TimeSheetChanged = Business.Notification.NotificationClass.TIMESHEET.ToString();
        /// <summary>
        /// The remaining names are PascalCase consts. Some values differ from their field names,
        /// for example EntitiesMerging holds EntityMerging and TimeSheetChanging holds
        /// TimesheetChanging, so compare against the value, not the field name.
        /// </summary>
        public const string ClientChanging = "ClientChanging";
        public const string MatterChanging = "MatterChanging";
        public const string EntityChanging = "EntityChanging";
        public const string ProspectChanging = "ProspectChanging";
        public const string ConflictCheckChanging = "ConflictCheckChanging";
        public const string EntitiesMerging = "EntityMerging";
        public const string EntitiesMerged = "EntityMerged";
        public const string ProspectsMerging = "ProspectMerging";
        public const string ProspectsMerged = "ProspectMerged";
        public const string ConflictChecksMerging = "ConflictCheckMerging";
        public const string ConflictChecksMerged = "ConflictCheckMerged";
        public const string UserAuthenticated = "UserAuthenticated";
        public const string UserChanged = "UserChanged";
        public const string UserGroupChanged = "UserGroupChanged";
        public const string MatterArchived = "MatterArchived";
        public const string MatterReactivated = "MatterReactivated";
        public const string MatterCategoryChanged = "MatterCategoryChanged";
        public const string TimeSheetChanging = "TimesheetChanging";
        public const string CreateTimeSheet = "CreateTimesheet";
        public const string CreatePaymentRequest = "CreatePaymentRequest";
        public const string SchemaChanged = "SchemaChanged";
        public const string SendEmail = "SendEmail";
        public const string UpdateSecurity = "UpdateSecurity";
        public const string UpdateDebtorPlan = "UpdateDebtorPlan";
        public const string LabelChanged = "LabelChanged";
        public const string UpdateRateSet = "UpdateRateSet";
    }
}
