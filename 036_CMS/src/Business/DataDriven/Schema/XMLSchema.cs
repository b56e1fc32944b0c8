/*
 * Holds the fixed name strings used for data-driven model definitions, so that code reading or
 * writing those definitions shares one spelling. Every member is a public const string with no
 * behaviour, grouped by comments into model, attribute group, attribute, third-party, composite
 * and case sections. Several different constants carry the same text, such as "name",
 * "description" or "replacement".
 */
namespace CMS.Business.DataDriven.Schema
{
    /// <summary>
    /// Because every member is const, C# copies each value into every compiled caller, so a changed
    /// string only reaches other assemblies after they are rebuilt.
    /// </summary>
    public class XMLSchema
    {
        /// <summary>
        /// DD_NAME, DD_MODEL_NAME, DD_ATTRIBUTEGROUP_NAME, DD_ATTRIBUTE_NAME and DD_THIRDPARTY_NAME
        /// all hold "name"; changing one of them alone splits lookups that currently match the same
        /// text.
        /// </summary>
        public const string DD_NAME = "name";
        public const string DD_MODELS = "ddmodels";
        public const string DD_MODEL = "ddmodel";
        /// <summary>
        /// The partial forms differ from DD_MODELS and DD_MODEL only by the "partial." prefix, so
        /// the whole string has to be compared to tell them apart.
        /// </summary>
        public const string DD_PARTIAL_MODELS = "partial.ddmodels";
        public const string DD_PARTIAL_MODEL = "partial.ddmodel";
        public const string DD_MODEL_NAME = "name";
        public const string DD_MODEL_ROLE = "role";
        public const string DD_MODEL_CHILD = "child";
        public const string DD_MODEL_PARENT = "parent";
        public const string DD_MODEL_DESCRIPTOR = "descriptor";
        public const string DD_MODEL_EXTENDS = "extends";
        public const string DD_MODEL_ABSTRACT = "abstract";
        public const string DD_MODEL_ID = "id";
        public const string DD_MODEL_OBSOLETE = "obsolete";
        public const string DD_MODEL_ATTRACTSDD = "attracts.due.diligence";

        //DD Model Children types
        public const string DD_CASETEMPLATE = "casetemplate";
        public const string DD_CATEGORY = "category";
        public const string DD_INSTANCE = "instance";
        public const string DD_DESCRIPTION = "description";
        public const string DD_ATTRIBUTEGROUP = "attributegroup";
        public const string DD_ATTRIBUTE = "attribute";
        public const string DD_THIRDPARTY = "thirdparty";

        public const string DD_BOOKLETTITLE = "booklettitle";
        public const string DD_SQLNAME = "sqlname";
        public const string DD_PROFILE = "profile";
        public const string DD_ALIAS = "alias";

        public const string DD_COMPOSITEREPLACEMENT = "compositereplacement";

        public const string DD_HOOKS = "hooks";
        public const string DD_HOOKS_HOOK = "hook";


        //Attribute Group
        public const string DD_ATTRIBUTEGROUP_NAME = "name";
        public const string DD_ATTRIBUTEGROUP_DESCRIPTION = "description";
        public const string DD_ATTRIBUTEGROUP_DISPLAYNAME = "displayname";

        //DD attribute
        public const string DD_ATTRIBUTE_ROLE = "role";
        public const string DD_ATTRIBUTE_NAME = "name";
        public const string DD_ATTRIBUTE_DEFAULT_VALUE = "defaultvalue";
        public const string DD_ATTRIBUTE_DESCRIPTION = "description";
        /// <summary>
        /// Same text as DD_ATTRIBUTEGROUP, so the attribute's reference to its group and the group
        /// section itself share one spelling.
        /// </summary>
        public const string DD_ATTRIBUTE_ATTRIBUTE_GROUP = "attributegroup";
        public const string DD_ATTRIBUTE_REPLACEMENT = "replacement";
        public const string DD_ATTRIBUTE_REPLACEMENT_TAG = "tag";
        public const string DD_ATTRIBUTE_MANDATORY = "mandatory";
        public const string DD_ATTRIBUTE_UICONTROL = "uicontrol";
        public const string DD_ATTRIBUTE_SQLCLASS = "sqlclass";
        public const string DD_ATTRIBUTE_SQLNAME = "sqlname";
        public const string DD_ATTRIBUTE_SQLSIZE = "sqlsize";
        public const string DD_ATTRIBUTE_RULECLASS = "ruleclass";
        public const string DD_ATTRIBUTE_FORMATTER = "formatter";
        public const string DD_ATTRIBUTE_TEXTFORMATTER = "textformatter";
        public const string DD_ATTRIBUTE_TEXTFORMATTER_TEXT = "text";
        public const string DD_ATTRIBUTE_MIGRATIONKEY = "migrationkey";
        public const string DD_ATTRIBUTE_MOBILEAPILEVEL = "mobile.api.level";

        public const string DD_STATUS = "status";

        //Attribute lists
        public const string DD_ATTRIBUTELIST = "attributelist";
        /// <summary>
        /// Shares "attribute" with DD_ATTRIBUTE and DD_COMPOSITEREPLACEMENT_ATTRIBUTE.
        /// </summary>
        public const string DD_ATTRIBUTELIST_ATTRIBUTE = "attribute";

        public const string DD_FORMATTERTAG = "formattertag";


        //Thirdparty tags
        public const string DD_THIRDPARTY_NAME = "name";
        public const string DD_THIRDPARTY_DESCRIPTION = "description";
        public const string DD_THIRDPARTY_REPLACEMENT = "replacement";
        public const string DD_THIRDPARTY_ALIAS = "alias";
        public const string DD_THIRDPARTY_UICONTROL = "uicontrol";
        public const string DD_THIRDPARTY_SQLCLASS = "sqlclass";
        /// <summary>
        /// Unlike most values here, this one is camel case, as is DD_CASE_CLIENTCONTACTS. XML names
        /// are case-sensitive, so wherever it is matched as an XML name the capital C must be kept.
        /// </summary>
        public const string DD_THIRDPARTY_HASCONTACTS = "hasContacts";
        public const string DD_THIRDPARTY_RELATION = "relation";


        //Composite tags
        public const string DD_COMPOSITEREPLACEMENT_REPLACEMENT = "replacement";
        public const string DD_COMPOSITEREPLACEMENT_ATTRIBUTE = "attribute";
        public const string DD_COMPOSITEREPLACEMENT_JOINTEXT = "jointext";
        public const string DD_JOINTEXT_APPEND_NEWLINE = "appendnewline";

        //Case tricks
        public const string DD_CASE_CLIENTCONTACTS = "clientContacts";
        public const string DD_CASE_USE_HIERARCHY = "category.hierarchy";


    }
}
