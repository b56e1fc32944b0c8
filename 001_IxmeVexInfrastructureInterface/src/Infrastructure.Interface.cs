#pragma warning disable

namespace IxmeVex.Infrastructure.Interface
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Cryptography;
    using System.Security.Permissions;
    using System.Security.Principal;
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.DataTypes;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.Infrastructure.Security;
    using L = System.Collections.Generic.IList<string>;

    /// <summary>
    /// Criteria for the notification Find operation; several fields are nullable.
    /// </summary>
    [DataContract]
    public class NotificationCriteria
    {
        [DataMember]
        public System.Nullable<Guid> NotificationID { get; set; }

        [DataMember]
        public System.Nullable<Range<System.Nullable<DateTime>>> Period { get; set; }

        [DataMember]
        public System.Nullable<long> SubjectID { get; set; }

        [DataMember]
        public System.Collections.Generic.IList<string> NotificationType { get; set; }

        [DataMember]
        public bool ForAllUsers { get; set; }

        [DataMember]
        public bool NonInteractive { get; set; }

        [DataMember]
        public System.Collections.Generic.IList<SortSpec> SortSpecs { get; set; }

    }

    [DataContract]
    public class NotificationData
    {
        [DataMember]
        public System.Guid NotificationID { get; set; }

        [DataMember]
        public string NotificationType { get; set; }

        [DataMember]
        public string Source { get; set; }

        [DataMember]
        public System.DateTime Time { get; set; }

        [DataMember]
        public string NotificationName { get; set; }

        [DataMember]
        public System.Nullable<long> SubjectID { get; set; }

        [DataMember]
        public bool NonInteractive { get; set; }

        /// <summary>
        /// Raw byte payload carried with the notification.
        /// </summary>
        [DataMember]
        public byte[] State { get; set; }

        [DataMember]
        public System.Nullable<long> AutoBillingScheduleID { get; set; }

    }

    [DataContract]
    public class SubscriptionData
    {
        [DataMember]
        public long SubscriptionID { get; set; }

        [DataMember]
        public Guid NotificationID { get; set; }

        [DataMember]
        public System.Nullable<long> UserID { get; set; }

        [DataMember]
        public System.Nullable<long> GroupID { get; set; }

        [DataMember]
        public System.Nullable<long> RoleID { get; set; }

        [DataMember]
        public string Entitlement { get; set; }

    }


    /// <summary>
    /// Serializable so that it can travel as the detail of a fault, as declared on the notification
    /// operations.
    /// </summary>
    [Serializable]
    public class NotificationException : Exception
    {
        public NotificationException(string message) : base(message)
        {
        }

        public NotificationException(string message, Exception inner) : base(message, inner)
        {
        }

        protected NotificationException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }

    }


    /// <summary>
    /// Per-type hooks that the notification service uses for a registered notification type.
    /// </summary>
    public interface INotificationController
    {
        bool CanNotify(NotificationData notification);

        void BuildState(NotificationData notification);

        System.Collections.Generic.IList<SubscriptionData> GetAudience(NotificationData notification);

        void Published(NotificationData notification);

        void CleanUp();

    }

    /// <summary>
    /// PagedList is declared as a known type so that Find can return it through its IPagedList
    /// signature.
    /// </summary>
    [ServiceContract]
    [ServiceKnownType(typeof(PagedList<NotificationData>))]
    public interface INotificationService
    {
        /// <summary>
        /// Not an OperationContract, so it is callable only on an in-process instance and never
        /// through a WCF proxy.
        /// </summary>
        void RegisterType(string notificationType, INotificationController controller);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        Guid Notify(NotificationData data);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        void DeleteDuplicated(NotificationData note);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        void DeletePreviousNotifications(long matterID, string notificationType);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        NotificationData Get(Guid notificationId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        void Dismiss(Guid notificationId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        void DismissAll(Guid[] notificationIds);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(NotificationException))]
        IPagedList<NotificationData> Find(NotificationCriteria criteria, PageInfo page);

    }
}

namespace IxmeVex.Infrastructure.Interface.Constants
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Security;

    public class EventTopicNames
    {
        /// <summary>
        /// Topic names are compared as exact strings, so publishers and subscribers must use these
        /// constants unchanged.
        /// </summary>
        public const string NotificationReceived = "pevolve://NotificationReceived";

        public const string IssueNotification = "pevolve://NotificationIssued";

    }

    public class NotificationTypeNames
    {
        public const string ScheduledJobDue = "ScheduledJobDue";

    }

    public class NotificationNames
    {
        /// <summary>
        /// Display text for the name comes from EnumInfo, while the constant keeps the key.
        /// </summary>
        [global::LANBEREX.Infrastructure.Interface.EnumInfoAttribute("Scheduled Job Due")]
        public const string ScheduledJobDue = "ScheduledJobDue";

    }

    public class PermissionNames
    {
        public const string Dashboard = "Dashboard";

    }

    /// <summary>
    /// Service addresses all share the "3.2/" prefix; changing one means changing it wherever that
    /// address is hosted or called.
    /// </summary>
    public class ServiceNames
    {
        public const string NotificationService = "3.2/notification-service";

        public const string JobSchedulerService = "3.2/jobscheduler-service";

        public const string UIAppDomainService = "3.2/ui-service";

        public const string DashboardService = "3.2/dashboard-service";

    }
}

namespace IxmeVex.Infrastructure.Interface.Security
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Security.Policy;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Security;
    using IxmeVex.Infrastructure.Interface.Constants;


    /// <summary>
    /// Dashboard permission that adds a widget set and an all-widgets flag to the base principal
    /// permission. Intersect, IsSubsetOf and the XML round trip all carry both.
    /// </summary>
    [Serializable]
    public class DashboardPermission : BDPrincipalPermission
    {
        HashSet<string> _widgets;
        bool _allWidgets;

        const string AllWidgetsAttribute = "AllWidgets";
        const string WidgetListAttribute = "Widgets";

        public DashboardPermission() : this(false)
        {

        }

        /// <summary>
        /// Grants a single widget. AllWidgets stays false.
        /// </summary>
        public DashboardPermission(string widgetId) : this(false)
        {
            _widgets.Add(widgetId);
        }

        /// <summary>
        /// An unrestricted permission also starts with AllWidgets set. A restricted one starts with
        /// AllWidgets false and an empty widget set.
        /// </summary>
        public DashboardPermission(bool unrestricted)
            : base(PermissionNames.Dashboard, unrestricted, new BDPrincipalPermission("P:Infrastructure.Security.AllPermission"))
        {
            _widgets = new HashSet<string>();
            if (unrestricted)
            {
                _allWidgets = unrestricted;
            }
        }

        /// <summary>
        /// Returns the live set, so callers add or remove widgets on this permission directly.
        /// </summary>
        public HashSet<string> Widgets
        {
            get
            {
                return _widgets;
            }
        }

        public bool AllWidgets
        {
            get
            {
                return _allWidgets;
            }
            set
            {
                _allWidgets = value;
            }

        }

        /// <summary>
        /// A target that is not a DashboardPermission yields an empty permission: no widgets and
        /// AllWidgets false.
        /// </summary>
        public override IPermission Intersect(IPermission target)
        {
            var t = target as DashboardPermission;
            if (t == null)
            {
                return new DashboardPermission();
            }

            // The base intersection supplies the result object, which is then narrowed to the
            // widgets both sides grant.
            var result = (DashboardPermission)base.Intersect(t);
            result._widgets.IntersectWith(t._widgets);
            // AllWidgets survives only when both sides have it.
            result._allWidgets = result._allWidgets && t._allWidgets;
            return result;
        }

        /// <summary>
        /// This is a subset when the base check already says so, or when every dashboard-specific
        /// grant here is also granted by the target.
        /// </summary>
        public override bool IsSubsetOf(IPermission target)
        {
            if (base.IsSubsetOf(target))
            {
                return true;
            }

            var source = target as DashboardPermission;
            if (source == null)
            {
                return false;
            }

            // An unrestricted permission can be a subset only of another unrestricted one; a
            // restricted one may go on to the widget checks.
            if (!Unrestricted || source.Unrestricted)
            {
                // Target AllWidgets covers any widget list. For example, {A} against a target with
                // AllWidgets true and no widgets passes this check.
                if (_widgets.IsSubsetOf(source._widgets) || source.AllWidgets)
                {
                    // A permission holding AllWidgets needs a target that holds AllWidgets too; a
                    // listed widget set never covers it.
                    return !_allWidgets || source._allWidgets;
                }

            }

            return false;
        }

        /// <summary>
        /// Rebuilds state from XML written by ToXml, replacing whatever this instance held before.
        /// </summary>
        public override void FromXml(SecurityElement e)
        {
            base.FromXml(e);
            // TryParse leaves _allWidgets false when the attribute is absent or not a valid
            // boolean.
            bool.TryParse(e.Attribute(AllWidgetsAttribute), out _allWidgets);
            // Cleared first so that earlier widgets do not merge with the parsed ones.
            _widgets.Clear();
            // Empty entries are dropped, so an empty attribute gives an empty set. A widget id
            // containing "|||" would come back as several ids.
            var widgets = e.Attribute(WidgetListAttribute).Split(new string[] { "|||" }, StringSplitOptions.RemoveEmptyEntries);
            widgets.ForEach(rp =>
            {
                _widgets.Add(rp);
            });
        }

        /// <summary>
        /// Widgets are joined with "|||". For example, {"a", "b"} becomes "a|||b", in the set's
        /// enumeration order. FromXml splits on the same separator.
        /// </summary>
        public override SecurityElement ToXml()
        {
            var e = base.ToXml();
            e.AddAttribute(AllWidgetsAttribute, _allWidgets.ToString());
            e.AddAttribute(WidgetListAttribute, String.Join("|||", _widgets.ToArray()));
            return e;
        }

    }

}

namespace IxmeVex.Infrastructure.Interface.DataTypes
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;

    [DataContract]
    public class DashboardConfig
    {
        [DataMember]
        public bool Enabled { get; set; }

    }


    [DataContract]
    public class TriggerData
    {
        [DataMember]
        public string UIPattern { get; set; }

        [DataMember]
        public string CronPattern { get; set; }

        [DataMember]
        public string TimeZoneID { get; set; }

    }
}

namespace IxmeVex.Infrastructure.Interface.Services
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Interface.Constants;
    using LANBEREX.Infrastructure.Interface.DataTypes;
    using LANBEREX.Infrastructure.Library;
    using LANBEREX.Infrastructure.Library.DataTypes;
    using LANBEREX.Infrastructure.Security;
    using IxmeVex.Infrastructure.Interface.DataTypes;

    public interface IDocumentGenerator
    {
        /// <summary>
        /// Returns the generated document as a stream for the given spec.
        /// </summary>
        Stream Generate(string spec);

        bool Supports(string documentName);

    }


    [DataContract]
    public class ScheduledJobCriteria
    {
        [DataMember]
        public int? DueWithinDays { get; set; }

        [DataMember]
        public ScheduledJobCategory? JobCategory { get; set; }

        [DataMember]
        public string JobName { get; set; }

        /// <summary>
        /// Nullable range whose ends are also nullable, so each bound can be left open.
        /// </summary>
        [DataMember]
        public Range<DateTime?>? CreatedPeriod { get; set; }

        [DataMember]
        public string Keyword { get; set; }

    }

    [DataContract]
    public class JobExecutionResult
    {
        [DataMember]
        public bool Succeeded { get; set; }

        [DataMember]
        public string Message { get; set; }

    }

    /// <summary>
    /// Per-run details handed to IScheduledJobHandler.Execute. The times are UTC offsets and any of
    /// them may be null.
    /// </summary>
    [DataContract]
    public class JobExecutionContext
    {
        /// <summary>
        /// There is no parameterless constructor. All values are fixed here, and the private
        /// setters are written only when a DataContract deserializes the object.
        /// </summary>
        public JobExecutionContext(ScheduledJobData scheduledJob,
                                   string fireInstanceId,
                                   DateTimeOffset? fireTimeUtc,
                                   DateTimeOffset? nextFireTimeUtc,
                                   DateTimeOffset? previousFireTimeUtc,
                                   bool recovering,
                                   int refireCount,
                                   DateTimeOffset? scheduledFireTimeUtc,
                                   string triggerData)
        {
            ScheduledJob = scheduledJob;
            FireInstanceID = fireInstanceId;
            FireTimeUtc = fireTimeUtc;
            NextFireTimeUtc = nextFireTimeUtc;
            PreviousFireTimeUtc = previousFireTimeUtc;
            Recovering = recovering;
            // Carried through as given; the context does not check it.
            RefireCount = refireCount;
            ScheduledFireTimeUtc = scheduledFireTimeUtc;
            TriggerData = triggerData;
        }

        [DataMember]
        public ScheduledJobData ScheduledJob
        { get; private set; }

        [DataMember]
        public string FireInstanceID
        { get; private set; }

        [DataMember]
        public DateTimeOffset? FireTimeUtc { get; private set; }

        [DataMember]
        public DateTimeOffset? NextFireTimeUtc { get; private set; }

        [DataMember]
        public DateTimeOffset? PreviousFireTimeUtc { get; private set; }

        [DataMember]
        public bool Recovering
        { get; private set; }

        [DataMember]
        public int RefireCount
        { get; private set; }

        [DataMember]
        public DateTimeOffset? ScheduledFireTimeUtc { get; private set; }

        [DataMember]
        public string TriggerData { get; private set; }

    }

    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IDocumentGeneratorService
    {
        /// <summary>
        /// Not an OperationContract; available only to in-process callers.
        /// </summary>
        Stream Generate(string name, string spec);

        [OperationContract]
        void RegisterWorker(System.Uri endpoint);

    }

    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IJobSchedulerService
    {
        /// <summary>
        /// The scheduleJob default applies only to code compiled against this interface. Over WCF
        /// the value is always sent explicitly.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        Guid CreateOrUpdateJob(ScheduledJobData job, bool isDurable, bool scheduleJob = false);


        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void EnableDisableJob(Guid jobId, bool enable);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void Delete(Guid jobId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        ScheduledJobData GetJob(Guid jobId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        [ServiceKnownType(typeof(PagedList<ScheduledJobData>))]
        IPagedList<ScheduledJobData> FindJobs(ScheduledJobCriteria criteria, PageInfo pageInfo);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void Execute(Guid jobId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(ServiceSecurityFault))]
        void ReportResult(Guid jobId, JobExecutionResult result);

        [OperationContract]
        TriggerData GetTriggerData();

        /// <summary>
        /// Generic and without OperationContract, so it cannot be exposed over WCF; handlers are
        /// registered in process by job name.
        /// </summary>
        void RegisterJobHandler<TJobHandler>(string jobName)
            where TJobHandler : IScheduledJobHandler;

    }

    /// <summary>
    /// Handler for a named scheduled job. Initialise receives the job's data string and Execute
    /// reports the outcome as a JobExecutionResult.
    /// </summary>
    public interface IScheduledJobHandler
    {
        void Initialise(string jobData);

        JobExecutionResult Execute(JobExecutionContext context);

    }

    [ServiceContract]
    public interface IService
    {
        [OperationContract]
        string Ping(string data); // method for testing connection

    }

    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IUIDocumentGeneratorService
    {
        [OperationContract]
        Stream Generate(string name, long runAsUserId, string spec);

        [OperationContract]
        string Ping(string data); // method for testing connection

        /// <summary>
        /// Not an OperationContract; generators are registered only in process.
        /// </summary>
        void Register(IDocumentGenerator generator);

    }
}

namespace IxmeVex.Infrastructure.Interface.Dashboard
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.ServiceModel;
    using LANBEREX.Infrastructure.Domain;
    using LANBEREX.Infrastructure.Interface;
    using LANBEREX.Infrastructure.Security;
    using IxmeVex.Infrastructure.Interface.DataTypes;
    using IxmeVex.Infrastructure.Service.Services;

    /// <summary>
    /// Flag values are distinct powers of two so they can be combined. For example, View | Modify =
    /// 3 and all three together = 7.
    /// </summary>
    [Flags]
    public enum DashboardLayoutPermission
    {
        [EnumInfo("View")]
        View = 1,

        [EnumInfo("Modify")]
        Modify = 2,

        [EnumInfo("Delete")]
        Delete = 4,

    }


    [DataContract]
    public class DashboardLayoutInfo : IAccessControlledResource
    {
        [DataMember]
        public long LayoutID { get; set; }

        [DataMember]
        public Guid? ACLGuid { get; set; }

        /// <summary>
        /// Resolves to Name through ToString, so it is null while Name is unset.
        /// </summary>
        public string ResourceName => ToString();

        /// <summary>
        /// Not a DataMember, so the ACL is not carried over the service boundary; only ACLGuid is.
        /// </summary>
        public ResourceACL ACL { get; set; }

        [DataMember]
        public string ModuleId { get; set; }
        
        [DataMember]
        public Guid UniqueID { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Subtitle { get; set; }

        public override string ToString()
        {
            return Name;
        }

    }


    /// <summary>
    /// Layout metadata plus its stored Data payload. DashboardLayoutInfo alone, as FindLayouts
    /// returns it, leaves the payload out.
    /// </summary>
    [DataContract]
    public class DashboardLayoutData : DashboardLayoutInfo
    {
        [DataMember]
        public string Data { get; set; }

    }
}

namespace IxmeVex.Infrastructure.Service.Services
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Security;
    using System.ServiceModel;
    using LANBEREX.Infrastructure.Security;
    using IxmeVex.Infrastructure.Interface.Dashboard;
    using IxmeVex.Infrastructure.Interface.DataTypes;

    [ServiceContract]
    public interface IDashboardService
    {
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        void DeleteLayout(long layoutId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        IList<DashboardLayoutInfo> FindLayouts(string moduleId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        DashboardConfig GetConfig();

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        DashboardLayoutData GetLayout(long layoutId);

        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        long SaveLayout(DashboardLayoutData data);

    }

}
