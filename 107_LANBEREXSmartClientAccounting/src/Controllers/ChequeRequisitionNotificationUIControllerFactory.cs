/*
 * Supplies UI controllers for cheque requisition notifications. Initialise loads the user's
 * accounting notification settings once and fetches the requisitions the notifications refer to.
 * It then fills in each notification's title and message and builds one
 * ChequeRequisitionNotificationUIController per notification, keyed by its NotificationID. Filter
 * and GetInstance read those controllers and settings, so Initialise has to run first for the same
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.SmartClient.Infrastructure.Library;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.Configurations;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using IxmeVex.Infrastructure.Client.Interface;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.Infrastructure.Security;

using Microsoft.Practices.CompositeUI;

namespace LANBEREX.SmartClient.Accounting.Controllers
{
    public class ChequeRequisitionNotificationUIControllerFactory : INotificationUIControllerFactory, IDisposable
    {
        #region services

        [ServiceDependency]
        public WorkItem WorkItem { get; set; }

        [ServiceDependency]
        public IAccountingService AccountingService { get; set; }

        [ServiceDependency]
        public IEntityTranslatorService EntityTxService { get; set; }

        [ServiceDependency]
        public IConfigurationService ConfigurationService { get; set; }

        #endregion

        #region field

        /// <summary>
        /// Loaded on the first Initialise and kept for the factory's lifetime; Filter reads it
        /// directly.
        /// </summary>
        private AccountingUserConfig _userConfig;
        /// <summary>
        /// Maps NotificationID to its controller; a later Initialise overwrites entries with the
        /// same ID and keeps the others.
        /// </summary>
        private IDictionary<Guid, NotificationUIController> _chequeReqControllers = new Dictionary<Guid, NotificationUIController>();

        #endregion

        #region public operations

        public void Initialise(IList<UINotification> notifications)
        {
            if (_userConfig == null)
            {
                // A user-scoped setting for the current identity; when nothing is stored, a
                // default AccountingUserConfig is used instead.
                var setting = ConfigurationService.GetConfig(ConfigScopeType.User, "config://SelbeRa/Accounting/UserConfig", "Global", BDIdentity.GetCurrent().UserID);
                if (setting != null && setting.ConfigData != null)
                    _userConfig = ConfigurationUtils.Unpack<AccountingUserConfig>(setting.ConfigData);
                else
                    _userConfig = new AccountingUserConfig();
            }

            var requisitions = GetRequisitions(notifications, true);

            for (int i = 0; i < notifications.Count; i++)
            {
                var notification = notifications[i];
                // Pairs by index, so this relies on GetRequisitions returning one requisition per
                // notification, in the same order.
                var requisition = requisitions[i];

                notification.Title = EnumUtils.GetDisplayName<NotificationNames>(notification.NotificationName);

                // The subject falls back from the matter's display name to the account name, then
                // to "-".
                string subject = "-";
                if (requisition.Matter != null)
                    subject = requisition.Matter.DisplayName;
                else if (requisition.Account != null)
                    subject = requisition.Account.AccountName;

                // The amount is formatted as currency with two decimals in the current culture,
                // giving for example the subject, the other entity's name and "$150.00", separated
                // by semicolons.
                notification.Message = string.Format("{0}; {1}; {2:c2}", subject, requisition.OtherEntityName, requisition.TotalAmount);

                var controller = new ChequeRequisitionNotificationUIController(requisition);
                // BuildUp injects the controller's service dependencies from the WorkItem before
                // it is stored.
                WorkItem.BuildUp(controller);
                _chequeReqControllers[notification.NotificationID] = controller;
            }
        }

        public IList<UINotification> Filter(IList<UINotification> notifications)
        {
            if (_userConfig.DisableAllRequisitionNotifications)
                return notifications;

            if (_userConfig.DisableRequisitionNotificationsForApproval)
            {
                // Keeps only notifications that have a controller offering an "Issue" action for
                // them; notifications without a controller are dropped.
                return notifications.Where(n => _chequeReqControllers.ContainsKey(n.NotificationID)
                    && _chequeReqControllers[n.NotificationID].GetActions(n).Any(action => action.ActionName == "Issue")).ToList();
            }

            return null;
        }

        public void Dispose()
        {
        }

        public NotificationUIController GetInstance(UINotification notification)
        {
            // Throws KeyNotFoundException for a notification that Initialise has not processed.
            return _chequeReqControllers[notification.NotificationID];
        }

        #endregion

        #region private operations

        private IList<UIChequeRequisition> GetRequisitions(IList<UINotification> notifications, bool reload)
        {
            // SubjectID.Value throws InvalidOperationException when a notification has no subject
            // ID.
            var requisitionIds = notifications.Select(n => n.SubjectID.Value).ToList();

            return AccountingService.GetChequeRequisitions(requisitionIds)
                .Select(cr => new UIChequeRequisition(EntityTxService.Translate<ChequeRequisition>(cr), WorkItem))
                .ToList();
        }

        #endregion
    }
}
