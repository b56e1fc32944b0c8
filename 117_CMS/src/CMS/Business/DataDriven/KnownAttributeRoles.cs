/*
 * Gathers the string keys that identify attribute roles in the data-driven models, grouped by kind
 * of record: entities, clients, contacts, documents and users. Several keys are not literals but
 * are copied from KnownDataDrivenAttributeRoles or from another group here, so the groups stay in
 * step with those shared values. The document group also defines lists of role keys that mark
 * fields to skip for auto-population, to block from update, to treat as unique, or to leave out of
 * a copy. All members are static, so the public constructors create instances that carry no state.
 */
using System.Collections.Generic;

namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Entity role keys. ROLE, NAME and the audit, ACL, timestamp and id roles alias shared values;
    /// the rest are literals, several with an oe.ent prefix.
    /// </summary>
    public class KnownEntityAttributeRoles
    {
        public KnownEntityAttributeRoles() { }

        public static readonly string ROLE = KnownEntityAttributeProperties.ROLE;
        public static readonly string NAME = KnownDataDrivenAttributeRoles.NAME;
        /// <summary>
        /// Literal keys start here; some are namespaced with oe.ent while others, such as
        /// displayname, are bare words.
        /// </summary>
        public static readonly string TYPE = "oe.ent.type";
        public static readonly string ORG_NAME = "oe.ent.orgname";
        public static readonly string DISPLAY_NAME = "displayname";
        public static readonly string LAST_MODIFIED_DATE = "lstmod";
        public static readonly string PARTIES = "parties";
        public static readonly string ENTITIES = "entities";
        public static readonly string WE_ACT_FOR = "weactfor";
        public static readonly string ACTING_FOR = "actingfor";
        public static readonly string TITLE = "oe.ent.title";
        public static readonly string NOTES = "notes";
        public static readonly string NUMBERS = "oe.ent.contacts.list";
        public static readonly string NUMBERTYPE = "oe.ent.cd.type";
        public static readonly string NUMBER = "oe.ent.cd.summary";
        public static readonly string EMAIL = "email";
        public static readonly string WEBSITE = "website";
        public static readonly string POSITION = "position";
        public static readonly string ADDRESSES = "oe.ent.addr.list";
        public static readonly string CREATED_BY = KnownDataDrivenAttributeRoles.CREATED_BY;
        public static readonly string MODIFIED_BY = KnownDataDrivenAttributeRoles.MODIFIED_BY;
        public static readonly string CREATED_DATE = KnownDataDrivenAttributeRoles.CREATED_DATE;
        public static readonly string MODIFIED_DATE = KnownDataDrivenAttributeRoles.MODIFIED_DATE;
        public static readonly string ACL = KnownDataDrivenAttributeRoles.ACL;
        public static readonly string TIMESTAMP = KnownDataDrivenAttributeRoles.TIMESTAMP;
        public static readonly string ID = KnownDataDrivenAttributeRoles.ID;
        public static readonly string UNIQUE_ID = KnownDataDrivenAttributeRoles.UNIQUE_ID;
    }

    public class KnownClientAttributeRoles
    {
        public KnownClientAttributeRoles() { }

        /// <summary>
        /// ID and NAME reuse the shared roles, and ENTITYLINK reuses the entity ENTITIES key, so
        /// client and entity links use the same text.
        /// </summary>
        public static readonly string ID = KnownDataDrivenAttributeRoles.ID;
        public static readonly string NAME = KnownDataDrivenAttributeRoles.NAME;
        /// <summary>
        /// The role text is the decimal string of this number, produced once when the type
        /// initialises.
        /// </summary>
        public static readonly string CASE_CLIENT_ATTRIBUTE = 634795735602207663.ToString();
        public static readonly string ENTITYLINK = KnownEntityAttributeRoles.ENTITIES;        
    }

    /// <summary>
    /// Contact keys are mostly lower-case literals, but CONTACT_NAME and CATEGORYTYPE contain
    /// capitals and a space. Any case-sensitive comparison must therefore use them exactly as
    /// written.
    /// </summary>
    public class KnownContactAttributeRoles
    {
        public KnownContactAttributeRoles() {}
    
        public static readonly string CONTACT_NAME = "Contact";
        public static readonly string CATEGORY = "category";
        public static readonly string CATEGORY_CONTEXT = "categorycontext"; 
        public static readonly string FOLDER = "folder";
        /// <summary>
        /// Takes the entity NAME, which is itself the shared data-driven NAME role.
        /// </summary>
        public static readonly string NAME = KnownEntityAttributeRoles.NAME;
        public static readonly string COMPANY = "company";
        public static readonly string LONGADDRESS = "longaddress";
        public static readonly string EMAIL = "email";
        public static readonly string TITLE = "title";
        public static readonly string REFERENCE = "reference";
        public static readonly string COMMENT = "comment";
        public static readonly string ENTITY = "entity";
        public static readonly string CONTACTTYPE = "contacttype";
        public static readonly string BUSINESSTYPE = "business.type";
        public static readonly string CATEGORYTYPE = "Category Type";
    }

    public class KnownDeletableInvolvementModels
    {
        public KnownDeletableInvolvementModels() { }

        /// <summary>
        /// Starts with only the contact model id.
        /// </summary>
        public static List<string> Models = new List<string> { KnownDataDrivenEntities.CONTACT };
    }

    /// <summary>
    /// Document role keys, most prefixed oe.doc; the shortcut keys use an s_ prefix and the cloud
    /// key a cloud. prefix.
    /// </summary>
    public class KnownDocumentAttributeRoles
    {
        public KnownDocumentAttributeRoles() { }
        public static readonly string ID = KnownDataDrivenAttributeRoles.ID;
        public static readonly string TARGETDOCUMENTID = "targetid";
        public static readonly string NAME = "oe.doc.name";
        public static readonly string EXTENSION = "extension";
        public static readonly string FSID = "oe.doc.fsid";
        public static readonly string INFOID = "oe.doc.infoid";
        public static readonly string FOLDERID = "oe.doc.folderid";
        public static readonly string CREATED = "oe.doc.created";
        public static readonly string MODIFIED = "oe.doc.modified";
        public static readonly string DELETED = "oe.doc.deleted";
        public static readonly string SIZE = "oe.doc.size";
        public static readonly string ROOTFOLDER = "oe.doc.rootfolder";
        public static readonly string STATUS = "oe.doc.status";
        public static readonly string VERSIONTAG = "oe.doc.versiontag";
        public static readonly string VERSION = "oe.doc.ver";
        public static readonly string PAGECOUNT = "oe.doc.pagecount";
        public static readonly string MASTERSITE = "oe.doc.mastersite";
        public static readonly string OWNERSITE = "oe.doc.ownersite";
        public static readonly string OWNER = "oe.doc.owner";
        public static readonly string DOCUSIGNSENDER = "oe.doc.docusignsender";
        public static readonly string DOCUSIGNSTATUS = "oe.doc.docusignstatus";
        public static readonly string OWNERMACHINE = "oe.doc.ownermachine";
        public static readonly string CREATEDBY = "oe.doc.createdby";
        public static readonly string MODIFIEDBY = "oe.doc.modifiedby";
        public static readonly string ACL = "oe.doc.acl";
        public static readonly string REFERENCE = "oe.doc.reference";
        public static readonly string AUTHOR = "oe.doc.author";
        public static readonly string DOCUMENTDATE = "oe.doc.date";
        public static readonly string EMAILTO = "oe.doc.emailto";
        public static readonly string EMAILFROM = "oe.doc.emailfrom";
        public static readonly string EMAILSUBJECT = "oe.doc.emailsubject";
        public static readonly string EMAILDATE = "oe.doc.emaildate";
        public static readonly string DISTSYNCID = "oe.doc.distsyncid";
        public static readonly string CLOUDUNIQUE = "cloud.uniqueid";
        public static readonly string SHORTCUTDOCID = "s_id";
        public static readonly string SHORTCUTDOCFOLDERID = "s_folder_id_fk";
        public static readonly string SHORTCUTDOCDELETED = "s_deleted";
        public static readonly string LEGALFORMID = "legalformid";
        public static readonly string LEGALFORMSTATUS = "legalformstatus";
        public static readonly string LEGALFORMREVISION = "legalformrevision";

        /// <summary>
        /// Static fields initialise in textual order, so these lists must stay below the strings
        /// they contain. Moved above them, they would be filled with nulls.
        /// </summary>
        public static List<string> NO_AUTOPOPULATE = new List<string>{ID, FSID, INFOID, FOLDERID, CREATED, MODIFIED, OWNER,
                                        OWNERMACHINE, MASTERSITE, OWNERSITE, VERSION, DELETED, ROOTFOLDER, DOCUMENTDATE, AUTHOR, CREATEDBY, MODIFIEDBY,
                                        EXTENSION,CLOUDUNIQUE, VERSIONTAG, DISTSYNCID };

        /// <summary>
        /// Shares most keys with NO_AUTOPOPULATE but adds ACL. It leaves out the document date,
        /// author, creator, modifier, extension, cloud id and version tag.
        /// </summary>
        public static List<string> CANNOT_UPDATE = new List<string>{ID, FSID, INFOID, FOLDERID, CREATED, MODIFIED, OWNER,
                                        OWNERMACHINE, MASTERSITE, OWNERSITE, VERSION, DELETED,ACL, ROOTFOLDER, DISTSYNCID };

        /// <summary>
        /// Unlike the two lists above, it includes NAME, SIZE, REFERENCE and the four email keys.
        /// </summary>
        public static List<string> UNIQUE = new List<string> { ID, NAME, FSID, INFOID, EXTENSION, FOLDERID, CREATED, MODIFIED, OWNER,
                                        OWNERMACHINE, MASTERSITE, OWNERSITE, VERSION, SIZE, DELETED,ACL, EMAILTO, EMAILFROM, EMAILDATE, EMAILSUBJECT, ROOTFOLDER, REFERENCE};

        // The list of properties that should not be copied over as part of DD.Copy
        public static List<string> DO_NOT_COPY = new List<string> { ID, NAME, FSID, INFOID, CREATED, MODIFIED, NAME, FOLDERID, SIZE, MASTERSITE, OWNERSITE, OWNER, STATUS, DISTSYNCID, CLOUDUNIQUE, DOCUSIGNSENDER, DOCUSIGNSTATUS};


    }

    /// <summary>
    /// User account keys, all literals with an oe.usr prefix; PASSWORD and PASSWORDCONFIRM are
    /// separate roles.
    /// </summary>
    public class KnownUserAttributeRoles
    {
        public KnownUserAttributeRoles() { }

        public static readonly string USERNAME = "oe.usr.name";
        public static readonly string FRIENDLYNAME = "oe.usr.fname";
        public static readonly string INITIALS = "oe.usr.initials";
        public static readonly string PASSWORD = "oe.usr.pass";
        public static readonly string PASSWORDCONFIRM = "oe.usr.passconfirm";
        public static readonly string EMAIL = "oe.usr.email";
        public static readonly string DIRECTLINE = "oe.usr.directline";
        public static readonly string TIMEZONE = "oe.usr.timezone";
        public static readonly string STANDALONEOEACCOUNT = "oe.usr.standaloneaccount";
        public static readonly string ISSYSTEM = "oe.usr.issystem";
    }
}
