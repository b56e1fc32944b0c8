/*
 * Holds the string constants the integration uses as setting keys, labels and iManage permission
 * names, so that every reader and writer of a value agrees on one spelling. The dotted
 * "cms.imanage..." keys have the shape of the key argument that IiManageInterface's
 * GetImanageConfigString, GetImanageConfigInt and GetImanageConfigBoolean take. A few keys have a
 * fallback value declared right after them. The custom field names are what
 * iManageCustomFieldManager matches when it resolves a field's type. None of these classes hold
 * state or need calls in any order.
 */
using iManage.Jalravel.Interface.DataTypes;
using Newtonsoft.Json;
using System;

namespace iManage.Jalravel.Interface.Consts
{
    /// <summary>
    /// Setting key names and some fixed values. IMANAGE_CREATE_WORKSPACE_DEFAULT,
    /// IMANAGE_DDFIELD_DEFAULT and IMANAGE_DEFAULT_PAGE_SIZE_VALUE are not keys. Each is the value
    /// paired with the key declared just above it. For example, IMANAGE_CREATE_WORKSPACE goes with
    /// IMANAGE_CREATE_WORKSPACE_DEFAULT, which is true.
    /// </summary>
    public static class iManageConfigurationKeys
    {
        /// <summary>
        /// These labels contain spaces and capitals and do not follow the dotted form, so they
        /// cannot stand in for the keys below. They are const, so their text is copied into every
        /// assembly compiled against them, and a change reaches those callers only after they are
        /// rebuilt.
        /// </summary>
        public const string IMANAGE_SYSTEM_CLIENT = "System Client";
        public const string IMANAGE_TEMPLATE_NAME = "Template Name";
        public const string IMANAGE_MATTER_CATEGORY = "Matter Category";
        public const string IMANAGE_MATTER_INSTACE = "Matter Instance";
        public const string IMANAGE_MATTER_TYPE = "Matter Type";
        /// <summary>
        /// This is one of three ownership labels in the class. The other two,
        /// IMANAGE_OWNERSHIP_LOCALUSER and IMANAGE_OWNERSHIP_ADMINUSER, are static fields further
        /// down, so only this one is compiled into callers as a const.
        /// </summary>
        public const string IMANAGE_OWNERSHIP_USETEMPLATE = "Use Template Author";

        /// <summary>
        /// Name and description keys come in pairs, one pair per workspace kind: entity, client,
        /// matter, prospect and conflict check. A new kind needs both keys in the same pattern.
        /// </summary>
        public const string IMANAGE_ENTITY_WORKSPACE_NAME = "cms.imanage.entity.workspace.name";
        public const string IMANAGE_ENTITY_WORKSPACE_DESCRIPTION = "cms.imanage.entity.workspace.description";

        public const string IMANAGE_CLIENT_WORKSPACE_NAME = "cms.imanage.client.workspace.name";
        public const string IMANAGE_CLIENT_WORKSPACE_DESCRIPTION = "cms.imanage.client.workspace.description";

        public const string IMANAGE_MATTER_WORKSPACE_NAME = "cms.imanage.matter.workspace.name";
        public const string IMANAGE_MATTER_WORKSPACE_DESCRIPTION = "cms.imanage.matter.workspace.description";

        public const string IMANAGE_PROSPECT_WORKSPACE_NAME = "cms.imanage.prospect.workspace.name";
        public const string IMANAGE_PROSPECT_WORKSPACE_DESCRIPTION = "cms.imanage.prospect.workspace.description";

        public const string IMANAGE_CONFLICTCHECK_WORKSPACE_NAME = "cms.imanage.conflictcheck.workspace.name";
        public const string IMANAGE_CONFLICTCHECK_WORKSPACE_DESCRIPTION = "cms.imanage.conflictcheck.workspace.description";


        /// <summary>
        /// From here on the entries are static fields rather than const. Their values are read at
        /// run time, and any code can reassign them, which would change the key that every later
        /// caller uses.
        /// </summary>
        public static string IMANAGE_ENDPOINT = "cms.imanage.endpoint";
        public static string IMANAGE_HOSTANME = "cms.imanage.hostname";
        public static string IMANAGE_CLIENTID = "cms.imanage.clientid";
        public static string IMANAGE_SECRET = "cms.imanage.clientsecret";
        public static string IMANAGE_CREATE_WORKSPACE = "cms.imanage.workspace.autocreate";
        /// <summary>
        /// This is a bool, so it suits GetImanageConfigBoolean as the fallback for
        /// IMANAGE_CREATE_WORKSPACE, not the string getter.
        /// </summary>
        public static bool IMANAGE_CREATE_WORKSPACE_DEFAULT = true;
        public static string IMANAGE_DDFIELD = "cms.imanage.workspace.ddfieldname";
        /// <summary>
        /// This is a value, the field name used when IMANAGE_DDFIELD is not set, not a key itself.
        /// </summary>
        public static string IMANAGE_DDFIELD_DEFAULT = "iManageWorkspaceId";
        public static string IMANAGE_ADMINUSER = "cms.imanage.adminuser";
        public static string IMANAGE_DEFAULT = "Default";
        public static string IMANAGE_DOCUMENT_VISIBLE_FIELDS = "cms.imanage.document.visible.fields";
        public static string IMANAGE_OWNERSHIP_LOCALUSER = "Local User";
        public static string IMANAGE_OWNERSHIP_ADMINUSER = "Admin User";
        public static string IMANAGE_ADMINPASSWORD = "cms.imanage.adminpassword";
        public static string IMANAGE_LOGINCLOUD = "cms.imanage.logincloud";
        public static string IMANAGE_CLOUDURL = "cms.imanage.cloudurl";
        public static string IMANAGE_OAUTH = "cms.imanage.oauth.login";
        public static string IMANAGE_COMBINE_CLIENT_ENTITY_WORKSPACES = "cms.imanage.workspace.combine";
        public static string IMANAGE_CLIENT_TEMPLATE = "cms.imanage.client.template";
        public static string IMANAGE_ENTITY_TEMPLATE = "cms.imanage.entity.template";
        public static string IMANAGE_NEW_MATTER_TYPE_TEMPLATE = "cms.imanage.new.matter.type.template";
        public static string IMANAGE_PROSPECT_TEMPLATE = "cms.imanage.prospect.template";
        public static string IMANAGE_CONFLICTCHECK_TEMPLATE = "cms.imanage.conflictcheck.template";
        public static string IMANAGE_WORKSPACE_OWNERSHIP = "cms.imanage.workspace.ownership";
        public static string IMANAGE_CANCELLED = "cms.imanage.cancelled";
        public static string IMANAGE_DOC_CUSTOM_1 = "cms.imanage.doc.custom1";
        public static string IMANAGE_DOC_CUSTOM_2 = "cms.imanage.doc.custom2";
        public static string IMANAGE_LIBRARY = "cms.imanage.library";
        public static string IMANAGE_ARCHIVE_CUSTOM_DATATIER = "cms.archive.custom.datatier";
        public static string IMANAGE_WORKSPACE_CLIENT_CREATE = "cms.imanage.workspace.client.create";
        public static string IMANAGE_WORKSPACE_MATTER_CREATE = "cms.imanage.workspace.matter.create";
        public static string IMANAGE_SESSION_TOKEN_EXPIRY = "cms.imanage.session.token.expiry";
        public static string IMANAGE_SYSTEM_CLIENT_ALIAS = "cms.imanage.system.client.alias";
        public static string IMANAGE_DEFAULT_PAGE_SIZE = "cms.imanage.default.page.size";
        /// <summary>
        /// This is the int fallback, 100, for the IMANAGE_DEFAULT_PAGE_SIZE key above, suited to
        /// GetImanageConfigInt.
        /// </summary>
        public static int IMANAGE_DEFAULT_PAGE_SIZE_VALUE = 100;
    }


    public class iManageAttributes 
    {
        public const string iManageAttributeGroup = "iManage Properties";
    }

    /// <summary>
    /// Holds lower-case field names custom1 to custom30, plus class and subclass.
    /// iManageCustomFieldManager builds its table from Custom1 to Custom30, so changing one of
    /// these strings changes which names its lookup accepts.
    /// </summary>
    public class CustomFields
    {
        public const string Custom1 = "custom1";
        public const string Custom2 = "custom2";
        public const string Custom3 = "custom3";
        public const string Custom4 = "custom4";
        public const string Custom5 = "custom5";
        public const string Custom6 = "custom6";
        public const string Custom7 = "custom7";
        public const string Custom8 = "custom8";
        public const string Custom9 = "custom9";
        public const string Custom10 = "custom10";
        public const string Custom11 = "custom11";
        public const string Custom12 = "custom12";
        public const string Custom13 = "custom13";
        public const string Custom14 = "custom14";
        public const string Custom15 = "custom15";
        public const string Custom16 = "custom16";
        public const string Custom17 = "custom17";
        public const string Custom18 = "custom18";
        public const string Custom19 = "custom19";
        public const string Custom20 = "custom20";
        public const string Custom21 = "custom21";
        public const string Custom22 = "custom22";
        public const string Custom23 = "custom23";
        public const string Custom24 = "custom24";
        public const string Custom25 = "custom25";
        public const string Custom26 = "custom26";
        public const string Custom27 = "custom27";
        public const string Custom28 = "custom28";
        public const string Custom29 = "custom29";
        public const string Custom30 = "custom30";
        public const string Class = "class";
        public const string Subclass = "subclass";
        /// <summary>
        /// These two labels contain spaces and capitals and are not in iManageCustomFieldManager's
        /// table or fallback list. GetFieldByName therefore returns a blank field for them.
        /// </summary>
        public const string LastModifiedBy = "iManage Last Modified By";
        public const string DocumentID = "iManage ID";
    }
    public class FeatureNames
    {
        public const string iManageSetWorkspaceFeature = "Manually set or clear iManage Workspaces";
    }


    /// <summary>
    /// These are permission names for workspaces. The folder set below repeats the same strings and
    /// adds move and remove_content, so those two have no workspace counterpart when mapping one
    /// set onto the other.
    /// </summary>
    public static class iManageWorkspacePermissionKeys
    {
        public static string ADD_CONTENT = "add_content";
        public static string ADD_CUSTOM_FOLDERS = "add_custom_folders";
        public static string ADD_FOLDERS = "add_folders";
        public static string CHANGE_NAME = "change_name";
        public static string MODIFY = "modify";
        public static string REMOVE = "remove";
        public static string REMOVE_FOLDERS = "remove_folders";
        public static string SET_DEFAULT_SECURITY = "set_default_security";
        public static string SET_SECURITY = "set_security";
        public static string UPDATE_CONTENT_SHORTCUT = "update_content_shortcut";
    }

    public static class iManageFolderPermissionKeys
    {
        public static string ADD_CONTENT = "add_content";
        public static string ADD_CUSTOM_FOLDERS = "add_custom_folders";
        public static string ADD_FOLDERS = "add_folders";
        public static string CHANGE_NAME = "change_name";
        public static string MODIFY = "modify";
        public static string MOVE = "move";
        public static string REMOVE_CONTENT = "remove_content";
        public static string REMOVE_FOLDERS = "remove_folders";
        public static string REMOVE = "remove";
        public static string SET_DEFAULT_SECURITY = "set_default_security";
        public static string SET_SECURITY = "set_security";
        public static string UPDATE_CONTENT_SHORTCUT = "update_content_shortcut";
    }

    /// <summary>
    /// Document permission names form a separate vocabulary. They use delete rather than remove,
    /// and add lock, unlock, wopi_lock, version creation and archive or restore actions.
    /// </summary>
    public static class iManageDocumentPermissionKeys
    {
        public static string ARCHIVE = "archive";
        public static string COPY = "copy";
        public static string CREATE_NEW_VERSION = "create_new_version";
        public static string DELETE = "delete";
        public static string FREEZE = "freeze";
        public static string LOCK = "lock";
        public static string MOVE = "move";
        public static string REPLACE = "replace";
        public static string RESTORE = "restore";
        public static string SET_SECURITY = "set_security";
        public static string UNLOCK = "unlock";
        public static string UPDATE = "update";
        public static string WOPI_LOCK = "wopi_lock";
    }
    /// <summary>
    /// These are library-level names, covering template creation and actions on workspaces as a
    /// whole.
    /// </summary>
    public static class iManageLibraryPermissionKeys
    {
        public static string CREATE_TEMPLATE = "create_template";
        public static string DELETE_WORKSPACE = "delete_workspace";
        public static string SEARCH_WORKSPACE = "search_workspace";
        public static string SHARE_WORKSPACE = "share_workspace";
        public static string AUTHOR_WORKSPACE = "author_workspace";
    }

}
