/*
 * Prepares matter-estimate notifications for display and decides which ones pass through Filter.
 * Initialise loads the user's accounting configuration once and keeps it until Dispose clears it.
 * It then looks up each notification's matter to fill in the title and message, and records the
 * ones that resolved. Filter depends on that record and on the config flag, so Initialise must
 * come first. GetInstance lazily creates one controller, injects its services through the factory
 * WorkItem, and shares it across all notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Security;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;
using Microsoft.Practices.CompositeUI;
using IxmeVex.Infrastructure.Client.Interface;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class MatterApproachingEstimateNotificationUIControllerFactory : INotificationUIControllerFactory, IDisposable
    {
        #region Fields

        private MatterApproachingEstimateNotificationUIController controller;
        private AccountingUserConfig _userConfig;
        private IList<UINotification> _currentNotifications;

        #endregion

        #region Services Dependency

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }
        [ServiceDependency]
        public WorkItem factoryWorkItem { get; set; }
        [ServiceDependency]
        public IBusinessCoreService BusinessCoreService { get; set; }

        #endregion
        #region Methods

        public void Initialise(IList<UINotification> notifications)
        {
            // Because the config is cached, later Initialise calls skip the lookup until Dispose
            // resets the field.
            if (_userConfig == null)
            {
                // Reads the user-scoped config for the current user's ID. If there is no config or
                // no data, a default AccountingUserConfig is used, and its flag then decides
                // Filter.
                var config = ConfigurationService.GetConfig(ConfigScopeType.User,
                    "config://SelbeRa/Accounting/UserConfig", "Global", BDIdentity.GetCurrent().UserID);

                if (config != null && config.ConfigData != null)
                {
                    _userConfig =
                        ConfigurationUtils.Unpack<AccountingUserConfig>(
                            config.ConfigData);
                }
                else
                {
                    _userConfig = new AccountingUserConfig();
                }
            }

            // The list is rebuilt on each call and swapped in at the end, so it reflects only the
            // latest batch.
            var currentNotifications = new List<UINotification>();

            for (var i = 0; i < notifications.Count; i++)
            {
                var n = notifications[i];

                try
                {
                    // Makes one service call per notification, keyed by the inner notification's
                    // subject ID.
                    var matter =
                        BusinessCoreService.GetMatterByID(n.Inner.SubjectID.Value);

                    n.Title = n.NotificationName.GetDisplayName<NotificationNames>();
                    // For example, matter number N, client full name F and details D give "N (F:
                    // D)".
                    n.Message = matter.Matter.MatterNumber + " (" +
                                matter.Client.Entity.Entity.FullName + ": " + matter.Matter.Details + ")";

                    currentNotifications.Add(n);
                }
                catch (System.ServiceModel.FaultException<LANBEREX.WebService.ServiceContracts.Exceptions.BusinessCoreFault> ex)
                {
                    // Ignore missing matter notification.
                    if (ex.Detail.ErrorCode == LANBEREX.WebService.ServiceContracts.BusinessCore.Constants.BusinessCoreErrorCode.DATA_NOT_FOUND)
                    {
                        // A skipped notification stays out of _currentNotifications, so Filter
                        // keeps it.
                        continue;
                    }
                    // Any other fault code propagates. Initialise then stops before the assignment
                    // below, and _currentNotifications keeps the previous batch.
                    throw ex;
                }
            }
            _currentNotifications = currentNotifications;
        }

        public void Dispose()
        {
            // Only the config is cleared. The controller and the recorded notifications are kept.
            _userConfig = null;
        }

        public IList<UINotification> Filter(IList<UINotification> notifications)
        {
            // Returns the list unchanged when DisableBudgetThresholdNotifications is set, otherwise
            // the notifications that Initialise skipped. Initialise must run first, or _userConfig
            // is null here.
            if (_userConfig.DisableBudgetThresholdNotifications)
                return notifications;

            // Contains relies on UINotification's Equals to match entries recorded by Initialise.
            return notifications.Where(n => !_currentNotifications.Contains(n)).ToList();
        }

        public NotificationUIController GetInstance(UINotification notification)
        {
            // Every notification gets this single shared instance.
            if (controller == null)
            {
                controller = new MatterApproachingEstimateNotificationUIController();
                // BuildUp fills the controller's service-dependency properties, which its Open
                // handler needs.
                factoryWorkItem.BuildUp(controller);
            }

            return controller;
        }

        #endregion
    }
}
