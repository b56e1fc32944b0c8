using System;

namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// EventTopicNames provides default constants for event topics that are
    /// used internally by the framework.
    /// </summary>
    public class EventTopicNames
    {
        /// <summary>
        /// Topic that notifies the desktop-client to close the application.
        /// </summary>
        public const String ServiceShutdown = "event://LANBEREX.Infrastructure/ServiceShutdown";

        /// <summary>
        /// Topic that notifies System Manager to refresh the cached entities (e.g. forms) by downloading from the server.
        /// </summary>
        public const String CacheRefreshRequested = "event://LANBEREX.Infrastructure/CacheRefreshRequested";

        /// <summary>
        /// Topic to notify the AuthenticationService is authenticating a particular user.
        /// </summary>
        public const String UserAuthenticating = "event://LANBEREX.Security/UserAuthenticating";

        /// <summary>
        /// Topic to notify the AuthenticationService that a user has been authenticated.
        /// </summary>
        public const String UserAuthenticated = "event://LANBEREX.Security/UserAuthenticated";

        /// <summary>
        /// Topic to notify "user logged off".
        /// </summary>
        public const String UserLoggedOff = "event://LANBEREX.Security/UserLoggedOff";

        /// <summary>
        /// Topic to notify "user activity".
        /// </summary>
        public const String UserActivityDetected = "event://LANBEREX.Security/UserActivityDetected";

        /// <summary>
        /// Topic to notify role definitions changed.
        /// </summary>
        public const String RoleDefinitionsChanged = "event://LANBEREX.Infrastructure/RoleDefinitionsChanged";

        /// <summary>
        /// Topic to notify entities changed.
        /// </summary>
        public const String SecurityEntitiesCommitted = "event://LANBEREX.Infrastructure/SecurityEntitiesCommitted";

        /// <summary>
        /// Topic to notify acl changed.
        /// </summary>
        public const String ACLCommitted = "event://LANBEREX.Infrastructure/ACLCommitted";

        /// <summary>
        /// Topic to notify (asynchronous) gathering of business events.
        /// </summary>
        public const String GatheringEvents = "event://LANBEREX.BusinessCore/GatheringEvents";

        /// <summary>
        /// Topic to notify publishing of business events.
        /// </summary>
        public const String PublishEvents = "event://LANBEREX.BusinessCore/PublishEvents";

        /// <summary>
        /// Topic to notify (asynchronous) removal of expired business events.
        /// </summary>
        public const String ExpiringEvents = "event://LANBEREX.BusinessCore/ExpiringEvents";

        /// <summary>
        /// Raised when a report definition changes.
        /// </summary>
        public const String ReportDefinitionUpdated="event://LANBEREX.Infrastructure/ReportDefinitionUpdated";

        /// <summary>
        /// Topic to notify that configuration has been updated.
        /// </summary>
        public const String ConfigurationChanged = "event://LANBEREX.Infrastructure/ConfigurationChanged";

        // Topic to notify that an entity was validated
        public const string OnEntityValidated = "event://LANBEREX.Infrastructure/OnEntityValidated/";
    }
}
