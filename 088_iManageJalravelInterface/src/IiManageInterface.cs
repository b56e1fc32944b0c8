/*
 * Declares the operations the program uses to reach iManage. These cover typed setting reads and
 * writes by key, token and user-name storage for the current user and an admin user, and cached
 * classes, captions and templates. They also cover field and profile maps, and links between
 * Jalravel record ids and iManage workspace ids.
 */
using GARVARO.Integrations.iManageCloud;
using GARVARO.Integrations.iManageCloud.Domain;
using System.Collections.Generic;
using iManage.Jalravel.Interface.DataTypes;
using iManage.Jalravel.Interface.Consts;

namespace iManage.Jalravel.Interface
{
    public interface IiManageInterface
    {
        bool IsiManageIntegrated();
        bool IsLibraryInfoId(int infoId);
        iManageConfig GetiManageConfig();
        /// <summary>
        /// The user token takes only an access token and a lifetime. The admin variant also takes a
        /// refresh token, which GetAdminUseriManageRefreshToken later returns.
        /// </summary>
        void UpdateUseriManageToken(string access_token, int expire_in);
        void UpdateAdminUseriManageToken(string access_token, string refresh_token, int expire_in);
        void UpdateUseriManageUserName(string iManageUserName);
        void UpdateAdminUseriManageUserName(string iManageAdminUserName);
        /// <summary>
        /// UpdateiManageClasses pairs by name with GetiManageClasses. GetDocumentClasses further
        /// down returns the same dictionary shape of classes to their subclasses.
        /// </summary>
        void UpdateiManageClasses();
        Dictionary<DocumentClass, List<DocumentSubclass>> GetiManageClasses();

        void UpdateVisibleFields();

        void UpdateiManageCaptions();
        void UpdateiManageTemplates();
        Dictionary<string, Caption[]> GetiManageCaptions();
        string GetUseriManageUserName();
        string GetAdminUseriManageUserName();
        string Encrypt(string value);
        string Decrypt(string value);
        string GetUseriManageToken();
        string GetAdminUseriManageToken();
        void SetUserIgnoreiManage(bool ignoreiManage);
        bool GetUserIgnoreiManage();
        string GetAdminUseriManageRefreshToken();
        void ResetUseriManageCache();
        void ResetAdminUseriManageCache();

        List<iManageFieldMap> GetiManageFieldMaps(int? objectType = null);
        bool SaveiManageFieldMaps(List<iManageFieldMap> maps);

        /// <summary>
        /// Links one Jalravel info id to one iManage workspace id. The save reports success as a
        /// bool, and the load returns the workspace id as a string.
        /// </summary>
        bool SaveiManageWorkspaceMapping(int jalravelInfoId, string iManageWorkspaceId);
        string LoadiManageWorkspaceMapping(int jalravelInfoId);

        List<iManageProfileMap> GetiManageProfileMaps(string caseType="");
        bool SaveiManageProfileMaps(List<iManageProfileMap> maps);

        IiManageCloudClient GetClient();
        User[] GetUsers();
        Dictionary<DocumentClass, List<DocumentSubclass>> GetDocumentClasses();
        Template[] GetTemplates();
        Template[] GetCachediManageTemplates();
        /// <summary>
        /// Each typed getter takes a key, such as those in iManageConfigurationKeys, and a
        /// fallback. Only the string getter gives its fallback a default, an empty string.
        /// </summary>
        string GetImanageConfigString(string key, string defaultValue = "");
        int GetImanageConfigInt(string key, int defaultValue);
        bool GetImanageConfigBoolean(string key, bool defaultValue);
        void SetImanageConfigBoolean(string key, bool value);
        void SetImanageConfigString(string key, string value);
        Caption[] GetCaption(string customField);

        CustomItem[] GetCustoms(string customField);
        CustomItem GetCustomField(string customField, string alias);

        /// <summary>
        /// Returns string[] directly rather than a Task, so a call finishes before the caller
        /// continues.
        /// </summary>
        string[] GetDocumentVisibleFieldsAsync();
    }
}
