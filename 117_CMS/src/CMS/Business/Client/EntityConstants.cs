/*
 * Holds string identifiers for the data-driven entity model behind clients. It has model and
 * attribute IDs for entity details, addresses and contact details, and schema node paths from an
 * entity to its contacts and addresses. It also has the role names that bind entity fields to a
 * client and the three entity type values. All are const, so other assemblies copy the values in
 * when they build and must be rebuilt when a value changes.
 */
using System;

namespace CMS.Business.Client
{  
    public static class EntityConstants
    {
        // Entity attribute model IDs
        public const String ENTITY_MODEL = "oe.entity";
        /// <summary>
        /// Attribute name under which the entity is held, separate from the model ID above.
        /// </summary>
        public const String ENTITY_ATTR_NAME = "Entity";

        // Schema nodes
        public const String SCHEMA_NODE_ENTITY_TO_ECONTACT = "n.entity/n.entity.contact";
        /// <summary>
        /// Paths are slash-separated node chains that start at n.entity, one leading to contacts
        /// and one to addresses.
        /// </summary>
        public const String SCHEMA_NODE_ENTITY_TO_EADDRESS = "n.entity/n.addr";

        // Entity details        
        public const String PREFERRED_NAME_ATTR_ID = "oe.ent.prefname";
        /// <summary>
        /// Detail attribute IDs share the oe.ent. prefix, as INDIVIDUAL_NAME_ATTR_ID below also
        /// does.
        /// </summary>
        public const String TYPE_ATTR_ID = "oe.ent.type";
        public const String TITLE_ATTR_ID = "oe.ent.title";
        public const String SALUTATION_ATTR_ID = "oe.ent.sal";
        public const String FIRST_NAME_ATTR_ID = "oe.ent.fname";
        public const String MIDDLE_NAME_ATTR_ID = "oe.ent.mname";
        public const String SUR_NAME_ATTR_ID = "oe.ent.lname";        
        public const String ORG_NAME_ATTR_ID = "oe.ent.orgname";
        public const String ORG_NUM_ATTR_ID = "oe.ent.orgnum";
        public const String ORG_TYPE_ATTR_ID = "oe.ent.orgtype";
        public const String ADDR_LIST_ATTR_ID = "oe.ent.addr.list";
        public const String CONTACT_LIST_ATTR_ID = "oe.ent.contacts.list";

        // Shared attributes
        public const String INDIVIDUAL_NAME_ATTR_ID = "oe.ent.indname";
        
        // Entity role - which is how the entity model binds to a client
        public const String ENTITY_ROLE                     ="EntityID";       
        /// <summary>
        /// Role names are short keys without the oe. prefix, so they cannot be built from or
        /// confused with the dotted attribute IDs.
        /// </summary>
        public const String ENTITY_TYPE_ROLE                ="etype";
        public const String ENTITY_TITLE_ROLE               ="title";             	
        public const String ENTITY_SALUTATION_ROLE          ="salutation";        
        public const String ENTITY_FIRSTNAME_ROLE           ="firstname";         
        public const String ENTITY_SURAME_ROLE              ="surname";
        public const String ENTITY_COMPANY_ROLE             ="company";
            
        /// <summary>
        /// Type values are capitalised words, one with a space, so a case-sensitive comparison must
        /// use this exact text.
        /// </summary>
        public const String ENTITY_TYPE_INDIVIDUAL          ="Individual";
        public const String ENTITY_TYPE_ORGANISATION        ="Organisation";
        public const String ENTITY_TYPE_JOINT               ="Joint Entity";

        // Address attribute model IDs
        public const String ADDRESS_MODEL_ID                ="oe.addr";
        /// <summary>
        /// Address attribute IDs use the oe.pc. prefix, not the oe.addr model ID, so they cannot be
        /// derived from ADDRESS_MODEL_ID.
        /// </summary>
        public const String ADDRESS_SHORT_ATTR_ID           ="oe.pc.saddr";
        public const String ADDRESS_LONG_ATTR_ID            ="oe.pc.laddr";
        public const String ADDRESS_TYPE_ATTR_ID            ="oe.pc.addrtype";
        /// <summary>
        /// Five numbered address lines, addr1 to addr5.
        /// </summary>
        public const String ADDRESS1_ATTR_ID                ="oe.pc.addr1";
        public const String ADDRESS2_ATTR_ID                ="oe.pc.addr2";
        public const String ADDRESS3_ATTR_ID                ="oe.pc.addr3";
        public const String ADDRESS4_ATTR_ID                ="oe.pc.addr4";
        public const String ADDRESS5_ATTR_ID                ="oe.pc.addr5";
        public const String ADDRESS_COUNTRY_ATTR_ID         ="oe.pc.addrcountry";
        public const String ADDRESS_DX_ATTR_ID              ="oe.pc.dx";

        // Entity contact attribute model IDs
        public const String CONTACT_DETAILS_MODEL_ID        ="oe.entity.contact";
        /// <summary>
        /// Contact detail attribute IDs share the oe.ent.cd. prefix under the oe.entity.contact
        /// model.
        /// </summary>
        public const String CONTACT_DETAILS_TYPE_ATTR_ID    ="oe.ent.cd.type";
        public const String CONTACT_DETAILS_PHONE_ATTR_ID   ="oe.ent.cd.phone";
        public const String CONTACT_DETAILS_MOBILE_ATTR_ID  ="oe.ent.cd.mob";
        public const String CONTACT_DETAILS_FAX_ATTR_ID     ="oe.ent.cd.fax";
        public const String CONTACT_DETAILS_EMAIL_ATTR_ID   ="oe.ent.cd.email";
        public const String CONTACT_DETAILS_WEB_ATTR_ID     ="oe.ent.cd.waddr";     
    }
}
