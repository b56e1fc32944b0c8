/*
 * Each class marked with the snake-case naming strategy has its PascalCase properties read from
 * and written to snake_case keys, so SubclassRequired matches "subclass_required" and
 * DefaultSecurity matches "default_security". The strategy covers only the marked class's own
 * properties, which is why nested types such as DocProfileClass and ErrorClass carry the attribute
 * themselves. Classes without it, such as ApiUser, use the property names as written.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace GARVARO.Integrations.iManageCloud.ApiModel.ApiTypes
{
    // Shapes of the iManage cloud REST API (JSON names in snake case), with the members the domain types
    // in GARVARO.Integrations.iManageCloud.Domain and their callers use. They are serializable because the
    // CMS server hands the domain types derived from them to its clients over remoting.

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiCaption
    {
        public string Label { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiCustomItem
    {
        public string Id { get; set; }

        public string Description { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiDocumentClass
    {
        public string Id { get; set; }

        /// <summary>
        /// Nullable, so a missing or null "subclass_required" stays null rather than turning into
        /// false.
        /// </summary>
        public bool? SubclassRequired { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiDocumentSubclass
    {
        public string Id { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiTemplate
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string DefaultSecurity { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiWorkspace
    {
        public string Name { get; set; }

        public string DefaultSecurity { get; set; }
    }

    [Serializable]
    public class ApiUser
    {
        public string Id { get; set; }
        /// <summary>
        /// With no naming strategy the key is FullName; reading matches it regardless of case but
        /// does not match "full_name".
        /// </summary>
        public string FullName { get; set; }
    }

    [Serializable]
    public class ApiDocument
    {
    }

    [Serializable]
    public class ApiDocumentActivity
    {
    }

    [Serializable]
    public class ApiDocumentHistory
    {
    }

    [Serializable]
    public class ApiDocumentUser
    {
    }

    [Serializable]
    public class ApiFolder
    {
    }

    [Serializable]
    public class ApiFolderChild
    {
    }

    [Serializable]
    public class ApiWorkspaceChild
    {
    }

    [Serializable]
    public class ApiDocumentLockRequest
    {
    }

    [Serializable]
    public class ApiDocumentMoveRequest
    {
    }

    [Serializable]
    public class ApiFolderMoveRequest
    {
    }

    [Serializable]
    public class ApiDocumentSearchRequest
    {
        [Serializable]
        public class FiltersClass
        {
        }
    }

    [Serializable]
    public class ApiFolderSearchRequest
    {
        [Serializable]
        public class FiltersClass
        {
        }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiDocumentCheckoutRequest
    {
        /// <summary>
        /// A single word, so snake case changes only its case and the key is "appname".
        /// </summary>
        public string Appname { get; set; }
    }

    /// <summary>
    /// The profile of a document sent with an upload or a new version.
    /// </summary>
    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class DocProfileClass
    {
        /// <summary>
        /// Key "name"; Type and Extension below map to "type" and "extension".
        /// </summary>
        public string Name { get; set; }

        public string Type { get; set; }

        public string Extension { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiDocumentUploadRequest
    {
        public string Custom1 { get; set; }

        public string Custom2 { get; set; }

        /// <summary>
        /// Not nullable, so it is always sent, as false unless set; its key is
        /// "warnings_for_required_and_disabled_fields".
        /// </summary>
        public bool WarningsForRequiredAndDisabledFields { get; set; }

        /// <summary>
        /// Written as the nested object "doc_profile", whose keys come from DocProfileClass's own
        /// attribute.
        /// </summary>
        public DocProfileClass DocProfile { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiDocumentUploadNewVersionRequest
    {
        /// <summary>
        /// Shares DocProfileClass with the upload and update-version requests, so all three send
        /// the same profile keys.
        /// </summary>
        public DocProfileClass DocProfile { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiDocumentUpdateVersionRequest
    {
        public DocProfileClass DocProfile { get; set; }
    }

    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiTrashBinDocumentsRestorePostRequest
    {
        /// <summary>
        /// Key "folder_ids"; with default serializer settings a null array is written as null.
        /// </summary>
        public string[] FolderIds { get; set; }
    }

    /// <summary>
    /// An error answer of the API: {"error": {"code_message": "NRC_NO_RECORD", ...}}.
    /// </summary>
    [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
    public class ApiError
    {
        /// <summary>
        /// Stays null when the body has no "error" key, and CodeMessage likewise stays null when
        /// "code_message" is absent.
        /// </summary>
        public ErrorClass Error { get; set; }

        [Serializable, JsonObject(NamingStrategyType = typeof(SnakeCaseNamingStrategy))]
        public class ErrorClass
        {
            public string CodeMessage { get; set; }
        }
    }
}
