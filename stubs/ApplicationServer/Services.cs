// Stand-in for the accounting application server's services (not in the tree, not rebuilt), written from the smart
// client's calls: the endpoint registry names this server; sign-in accepts the users of the server's configuration
// (a new session each, no role, no permission); settings, report definitions and notifications are kept for as long as the server runs; the licence
// registry grants no licence; no dashboard is set up. Every other operation ends here with a fault saying the stand-in does not serve it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using IxmeVex.Infrastructure.Interface;
using IxmeVex.Infrastructure.Interface.Dashboard;
using IxmeVex.Infrastructure.Interface.DataTypes;
using IxmeVex.Infrastructure.Service.Services;
using IxmeVex.Infrastructure.Licensing.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.Infrastructure.Security;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.WebService.ServiceContracts.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.Infrastructure;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;
using Domain = LANBEREX.Infrastructure.Domain;
using DomainConstants = LANBEREX.Infrastructure.Domain.Constants;

namespace ApplicationServer
{
    internal static class Unserved
    {
        /// <summary>The addresses of the other services the client's modules reach: their calls end here with a fault.</summary>
        public static readonly string[] Addresses =
        {
            "3.2.9/storage", "5.3/messaging", "3.2.9/systemmonitor",
            "3.2/jobscheduler-service", "3.2/ui-service",
            "jalravel-integration", "dashboard", "Alert.Service", "3.2.9/accounting", "3.0.0/accounting/irish",
            "3.2.9/bank-feed", "3.2.9/data-analysis"
        };

        public static FaultException Call(string operation)
        {
            return new FaultException("The application server stand-in does not serve " + operation + ".");
        }
    }

    /// <summary>Any operation of a service the stand-in does not serve.</summary>
    [ServiceContract]
    internal interface INotServed
    {
        [OperationContract(Action = "*", ReplyAction = "*")]
        Message Handle(Message request);
    }

    internal partial class ApplicationServices : INotServed
    {
        public Message Handle(Message request)
        {
            string reason = "The application server stand-in does not serve " + request.Headers.Action + ".";
            return Message.CreateMessage(request.Version, MessageFault.CreateFault(FaultCode.CreateSenderFaultCode("NotServed", ""), reason), request.Headers.Action + "Fault");
        }
    }

    /// <summary>The report definitions saved on the server (kept while it runs), by report and context.</summary>
    internal partial class ApplicationServices : IReportService
    {
        private readonly ConcurrentDictionary<Tuple<string, string>, ReportDefinition> reports = new ConcurrentDictionary<Tuple<string, string>, ReportDefinition>();

        public ReportDefinition GetReportDefinition(string reportName, string contextName)
        {
            ReportDefinition definition;
            return reports.TryGetValue(Tuple.Create(reportName, contextName), out definition) ? definition : null;
        }

        public ReportDefinition SaveReportDefinition(ReportDefinition definition)
        {
            definition.LastUpdatedOn = DateTime.Now;
            return reports[Tuple.Create(definition.ReportName, definition.Context)] = definition;
        }

        public void DeleteReportDefinition(string reportName, string contextName)
        {
            ReportDefinition removed;
            reports.TryRemove(Tuple.Create(reportName, contextName), out removed);
        }

        public ReportDefinitionInfo[] FindReportDefinitions()
        {
            return reports.Values.Select(r => new ReportDefinitionInfo { ReportName = r.ReportName, VariationID = r.Context, DisplayName = r.DisplayName, Description = r.Description }).ToArray();
        }
    }

    /// <summary>The notifications sent through the server (kept while it runs), newest first.</summary>
    internal partial class ApplicationServices : INotificationService
    {
        private readonly ConcurrentDictionary<Guid, NotificationData> notifications = new ConcurrentDictionary<Guid, NotificationData>();

        public Guid Notify(NotificationData data)
        {
            data.NotificationID = Guid.NewGuid();
            notifications[data.NotificationID] = data;
            return data.NotificationID;
        }

        public void DeleteDuplicated(NotificationData note)
        {
            DeleteWhere(n => n.NotificationType == note.NotificationType && n.SubjectID == note.SubjectID && n.NotificationID != note.NotificationID);
        }

        public void DeletePreviousNotifications(long matterID, string notificationType)
        {
            DeleteWhere(n => n.SubjectID == matterID && n.NotificationType == notificationType);
        }

        public NotificationData Get(Guid notificationId)
        {
            NotificationData data;
            return notifications.TryGetValue(notificationId, out data) ? data : null;
        }

        public void Dismiss(Guid notificationId)
        {
            NotificationData removed;
            notifications.TryRemove(notificationId, out removed);
        }

        public void DismissAll(Guid[] notificationIds)
        {
            foreach (Guid id in notificationIds)
            {
                Dismiss(id);
            }
        }

        public IPagedList<NotificationData> Find(NotificationCriteria criteria, PageInfo page)
        {
            List<NotificationData> found = notifications.Values
                .Where(n => (criteria.NotificationID == null || n.NotificationID == criteria.NotificationID)
                    && (criteria.SubjectID == null || n.SubjectID == criteria.SubjectID)
                    && (criteria.NotificationType == null || criteria.NotificationType.Count == 0 || criteria.NotificationType.Contains(n.NotificationType)))
                .OrderByDescending(n => n.Time).ToList();
            return new PagedList<NotificationData>(found.Skip(page.PageIndex * page.PageSize).Take(page.PageSize), found.Count, page.PageIndex, page.PageSize);
        }

        public void RegisterType(string notificationType, INotificationController controller) { throw Unserved.Call("RegisterType"); }

        private void DeleteWhere(Func<NotificationData, bool> match)
        {
            foreach (NotificationData data in notifications.Values.Where(match).ToList())
            {
                Dismiss(data.NotificationID);
            }
        }
    }

    /// <summary>No dashboard is set up on this server.</summary>
    internal partial class ApplicationServices : IDashboardService
    {
        public DashboardConfig GetConfig()
        {
            return new DashboardConfig { Enabled = false };
        }

        public IList<DashboardLayoutInfo> FindLayouts(string moduleId)
        {
            return new List<DashboardLayoutInfo>();
        }

        public void DeleteLayout(long layoutId) { throw Unserved.Call("DeleteLayout"); }
        public DashboardLayoutData GetLayout(long layoutId) { throw Unserved.Call("GetLayout"); }
        public long SaveLayout(DashboardLayoutData data) { throw Unserved.Call("SaveLayout"); }
    }

    /// <summary>The users the server signs in and their open sessions.</summary>
    internal class Sessions
    {
        private readonly IDictionary<string, string> passwords;
        private readonly List<string> names;
        public readonly ConcurrentDictionary<string, UserActivityInfo> Open = new ConcurrentDictionary<string, UserActivityInfo>();

        public Sessions(IDictionary<string, string> users)
        {
            passwords = new Dictionary<string, string>(users, StringComparer.OrdinalIgnoreCase);
            names = users.Keys.ToList();
        }

        /// <summary>The name of the user of that id, null for none.</summary>
        public string NameOf(long userId)
        {
            return userId > 0 && userId <= names.Count ? names[(int)userId - 1] : null;
        }

        public SecurityPrincipalAggregate SignIn(string userName, string password)
        {
            string known;
            if (userName == null || !passwords.TryGetValue(userName, out known) || known != password)
            {
                throw FaultUtils.CreateFaultException(new AuthenticationFault("User name or password is incorrect."));
            }
            string name = names.First(n => string.Equals(n, userName, StringComparison.OrdinalIgnoreCase));
            long id = names.IndexOf(name) + 1;
            var user = new User { UserID = id, UserName = name, SecurityGuid = new Guid((int)id, 0, 0, new byte[8]), LastLoggedInOn = DateTime.Now };
            var token = new BDSecurityToken(Guid.NewGuid());
            Open[token.Value] = new UserActivityInfo { UserID = id, UserName = name, FullName = name, LoggedOnAt = DateTime.Now, LastActivityOn = DateTime.Now, LastHeartbeat = DateTime.Now, SecurityToken = token };
            return new SecurityPrincipalAggregate(token, new UserAggregate { User = user, Roles = new Role[0], Groups = new Group[0], Entitlements = new PermissionStore() });
        }
    }

    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    internal partial class ApplicationServices
    {
        private readonly Uri baseAddress;
        private readonly Sessions sessions;

        public ApplicationServices(Uri baseAddress, Sessions sessions)
        {
            this.baseAddress = baseAddress;
            this.sessions = sessions;
        }
    }

    internal partial class ApplicationServices : IEndPointRegistryService
    {
        public IList<ServiceEndPointInfo> GetServiceEndPoints(string instanceId = null)
        {
            return new List<ServiceEndPointInfo> { new ServiceEndPointInfo { ServiceInfo = new ServiceDescriptor { ServiceName = "SelbeRa", DisplayName = "SelbeRa" }, ServiceUri = baseAddress } };
        }

        public void RegisterInstance(InstanceDescriptor descriptor) { throw Unserved.Call("RegisterInstance"); }
        public InstanceDescriptor GetInstance(string instanceId) { throw Unserved.Call("GetInstance"); }
        public IList<InstanceDescriptor> ListInstances() { throw Unserved.Call("ListInstances"); }
        public void RegisterService(string instanceId, ServiceDescriptor descriptor) { throw Unserved.Call("RegisterService"); }
    }

    internal partial class ApplicationServices : IRemoteLoggingService
    {
        public void LogMessage(string userIdentity, string processIdentity, string machineName, string siteId, string osVersion, string message)
        {
            Console.WriteLine("{0} {1}@{2}: {3}", DateTime.Now, userIdentity, machineName, message);
        }
    }

    internal partial class ApplicationServices : IAuthenticationService
    {
        public SecurityPrincipalAggregate Authenticate(string userName, string password)
        {
            return sessions.SignIn(userName, password);
        }

        public SecurityPrincipalAggregate AuthenticateByJWTToken(string JWTToken, string userType, string AppClientId) { throw Unserved.Call("AuthenticateByJWTToken"); }
        public SecurityPrincipalAggregate AuthenticateSspi() { throw Unserved.Call("AuthenticateSspi"); }
        public bool SendMFACodeViaEmail(UserAggregate userAggregate) { throw Unserved.Call("SendMFACodeViaEmail"); }
        public MFACodeVerificationResult VerifyMFACode(UserAggregate userAggregate, string code) { throw Unserved.Call("VerifyMFACode"); }
        public bool UsingGlobalMFA() { throw Unserved.Call("UsingGlobalMFA"); }
        public bool CanUseMFA(User user) { throw Unserved.Call("CanUseMFA"); }
        public string GetMFAEmail(User user) { throw Unserved.Call("GetMFAEmail"); }
        public Auth0Config GetAuth0Config() { throw Unserved.Call("GetAuth0Config"); }
    }

    /// <summary>Settings by scope, name, context and user, kept while the server runs.</summary>
    internal partial class ApplicationServices : IConfigurationService
    {
        private readonly ConcurrentDictionary<Tuple<short, string, string, long?>, ConfigurationSetting> settings = new ConcurrentDictionary<Tuple<short, string, string, long?>, ConfigurationSetting>();
        private long lastId;

        private static Tuple<short, string, string, long?> Key(ConfigScopeType scope, string configName, string context, long? userId)
        {
            return Tuple.Create((short)scope, configName, context, userId);
        }

        public ConfigurationSetting[] GetAllConfig(ConfigScopeType[] scopes, long? userId)
        {
            return settings.Where(s => scopes.Any(scope => (short)scope == s.Key.Item1) && (userId == null || s.Key.Item4 == userId)).Select(s => s.Value).ToArray();
        }

        public ConfigurationSetting[] FindConfigs(ConfigScopeType scope, string configName, string context, long? userId)
        {
            return settings.Where(s => s.Key.Item1 == (short)scope && s.Key.Item2 == configName && (context == null || s.Key.Item3 == context) && (userId == null || s.Key.Item4 == userId)).Select(s => s.Value).ToArray();
        }

        public ConfigurationSetting GetConfig(ConfigScopeType scope, string configName, string context, long? userId = null)
        {
            ConfigurationSetting setting;
            return settings.TryGetValue(Key(scope, configName, context, userId), out setting) ? setting : null;
        }

        public ConfigurationSetting SaveConfig(ConfigScopeType scope, string configName, string context, string configData, long? userId = null)
        {
            return settings.AddOrUpdate(Key(scope, configName, context, userId),
                key => new ConfigurationSetting { ConfigSettingID = System.Threading.Interlocked.Increment(ref lastId), Scope = (short)scope, ConfigName = configName, Context = context, UserID = userId, ConfigData = configData, CreatedOn = DateTime.Now, LastUpdatedOn = DateTime.Now },
                (key, setting) => { setting.ConfigData = configData; setting.LastUpdatedOn = DateTime.Now; return setting; });
        }

        public void DeleteConfig(ConfigScopeType scope, string configName, string context, long? userId)
        {
            ConfigurationSetting removed;
            settings.TryRemove(Key(scope, configName, context, userId), out removed);
        }

        public string GetSqlDbConnectionString() { throw Unserved.Call("GetSqlDbConnectionString"); }
    }

    /// <summary>No assembly is registered to be loaded from the server.</summary>
    internal partial class ApplicationServices : IAssemblyRegistryService
    {
        private readonly ConcurrentDictionary<string, AssemblyInfo> assemblies = new ConcurrentDictionary<string, AssemblyInfo>();

        public void RegisterAssembly(AssemblyInfo info) { throw Unserved.Call("RegisterAssembly"); }

        public IList<AssemblyInfo> FindAllAssemblies()
        {
            return assemblies.Values.ToList();
        }

        public AssemblyData GetAssembly(string assemblyName) { throw Unserved.Call("GetAssembly"); }
    }

    /// <summary>The licence registry: this stand-in holds no licence, so it grants none.</summary>
    internal partial class ApplicationServices : ILicenseRegistryService
    {
        public ApplicationLicense[] GetLicenses()
        {
            return new ApplicationLicense[0];
        }
    }

    /// <summary>The users signed in; every other profile operation is not served.</summary>
    internal partial class ApplicationServices : IProfileService
    {
        public UserActivityInfo[] FindLoggedInUsers()
        {
            return sessions.Open.Values.OrderBy(s => s.LoggedOnAt).ToArray();
        }

        LANBEREX.Infrastructure.Domain.Role[] IProfileService.FindRoles() { throw Unserved.Call("FindRoles"); }
        Domain.Role[] IProfileService.SaveRoles(Domain.Role[] updated, long[] deleted) { throw Unserved.Call("SaveRoles"); }
        IList<SecurityEntityAggregate> IProfileService.FindSecurityEntities(SecurityEntityCriteria criteria) { throw Unserved.Call("FindSecurityEntities"); }
        SecurityEntityAggregate IProfileService.GetSecurityEntityBySID(Guid securityGuid) { throw Unserved.Call("GetSecurityEntityBySID"); }
        SecurityEntityAggregate IProfileService.GetUserByUniqueID(Guid uniqueId) { throw Unserved.Call("GetUserByUniqueID"); }
        SecurityEntityAggregate IProfileService.GetSecurityEntityByCriteria(SecurityEntityCriteria criteria) { throw Unserved.Call("GetSecurityEntityByCriteria"); }
        SecurityEntityAggregate[] IProfileService.SaveSecurityEntities(SecurityEntityUpdateAggregate[] updated, Guid[] deleted) { throw Unserved.Call("SaveSecurityEntities"); }
        UserAggregate IProfileService.GetUserByID(long userId) { throw Unserved.Call("GetUserByID"); }
        UserAggregate IProfileService.GetUserByUserName(string userName) { throw Unserved.Call("GetUserByUserName"); }
        bool IProfileService.CheckAccessToEmployee(long userId) { throw Unserved.Call("CheckAccessToEmployee"); }
        UserAggregate IProfileService.SaveUser(UserUpdateAggregate user) { throw Unserved.Call("SaveUser"); }
        SecurityPrincipalAggregate IProfileService.Authenticate(string userName, string password) { throw Unserved.Call("Authenticate"); }
        SecurityPrincipalAggregate IProfileService.AuthenticateWithUserType(string userName, string password, string userType) { throw Unserved.Call("AuthenticateWithUserType"); }
        SecurityPrincipalAggregate IProfileService.AuthenticateWithApiKey(string apiKey) { throw Unserved.Call("AuthenticateWithApiKey"); }
        SecurityPrincipalAggregate IProfileService.Impersonate(long userId) { throw Unserved.Call("Impersonate"); }
        void IProfileService.ChangePassword(string newPassword) { throw Unserved.Call("ChangePassword"); }
        ResourceACLAggregate IProfileService.GetResourceACL(Guid aclGuid) { throw Unserved.Call("GetResourceACL"); }
        ResourceACLResult[] IProfileService.FindResourceACLsByResourceNames(string[] resourceNames) { throw Unserved.Call("FindResourceACLsByResourceNames"); }
        bool IProfileService.SetDocumentResourceACL(List<int> docIDs) { throw Unserved.Call("SetDocumentResourceACL"); }
        ResourceACLAggregate[] IProfileService.SaveResourceACL(ResourceACLAggregate[] updated, Guid[] deleted) { throw Unserved.Call("SaveResourceACL"); }
        bool IProfileService.DeleteResourceACL(Guid deleteGuid) { throw Unserved.Call("DeleteResourceACL"); }
        void IProfileService.DeleteResourceACLEntriesFromSecurityTemplate(Guid deleteGuid, bool includeInherited) { throw Unserved.Call("DeleteResourceACLEntriesFromSecurityTemplate"); }
        SecurityTemplateACLAggregate IProfileService.GetSecurityTemplateACL(Guid aclGuid) { throw Unserved.Call("GetSecurityTemplateACL"); }
        IList<SecurityTemplateACLEntry> IProfileService.GetSecurityTemplateACLEntries(List<long?> aclEntryIDs) { throw Unserved.Call("GetSecurityTemplateACLEntries"); }
        SecurityTemplateACLAggregate IProfileService.GetSecurityTemplateACLByName(string name) { throw Unserved.Call("GetSecurityTemplateACLByName"); }
        IList<SecurityTemplateACL> IProfileService.GetSecurityTemplateACLsByTypes(string type) { throw Unserved.Call("GetSecurityTemplateACLsByTypes"); }
        IList<SecurityTemplateACLAggregate> IProfileService.GetAllSecurityTemplatesACL(bool includeDeleted) { throw Unserved.Call("GetAllSecurityTemplatesACL"); }
        IList<SecurityTemplateACLAggregate> IProfileService.SaveSecurityTemplateACL(IList<SecurityTemplateACLAggregate> updated) { throw Unserved.Call("SaveSecurityTemplateACL"); }
        IList<SecurityTemplateACLEntry> IProfileService.SaveSecurityTemplateACLEntries(IList<SecurityTemplateACLEntry> entries) { throw Unserved.Call("SaveSecurityTemplateACLEntries"); }
        bool IProfileService.DeleteSecurityTemplateACL(Guid deleteGuid) { throw Unserved.Call("DeleteSecurityTemplateACL"); }
        void IProfileService.AssertCanAddUser() { throw Unserved.Call("AssertCanAddUser"); }
        void IProfileService.Logout() { throw Unserved.Call("Logout"); }
        void IProfileService.LogoutUsers(long[] userIds) { throw Unserved.Call("LogoutUsers"); }
        string IProfileService.InitiatePasswordReset(string userName) { throw Unserved.Call("InitiatePasswordReset"); }
        void IProfileService.ResetPassword(string token, string userName, string newPassword) { throw Unserved.Call("ResetPassword"); }
        UserAggregate IProfileService.GetResetUser(string token) { throw Unserved.Call("GetResetUser"); }
        bool IProfileService.AuthenticateApiVendorWithKey(Guid apiVendorKey) { throw Unserved.Call("AuthenticateApiVendorWithKey"); }
        string IProfileService.ComputeSaltedHash(string text, Guid salt) { throw Unserved.Call("ComputeSaltedHash"); }
        bool IProfileService.ToggleGlobalMFA(bool value) { throw Unserved.Call("ToggleGlobalMFA"); }
        User IProfileService.GetOtherUserOfSameEmailID(long userID, string emailID) { throw Unserved.Call("GetOtherUserOfSameEmailID"); }
        SecurityPrincipalAggregate IProfileService.AuthenticateWithJWTToken(string JWTToken,string userTyp,string AppClientId) { throw Unserved.Call("AuthenticateWithJWTToken"); }
    }
}
