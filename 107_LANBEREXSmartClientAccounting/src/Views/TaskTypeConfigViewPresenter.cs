/*
 * Loads work item task types for editing and overlays each user's saved shortcuts on them. On
 * commit it saves the user's shortcuts, the task type changes and two accounting flags.
 * OnViewReady must run first: it fills the change-tracking list and the user config that Commit
 * and SaveUserConfigs rely on. After the saves, a global event announces that task types changed.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Domain.Constants;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Interface.Constants;
using LANBEREX.Infrastructure.Library.Configuration;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.Accounting.DataTypes;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public class TaskTypeConfigViewPresenter : BaseAccountingPresenter<ITaskTypeConfigView>
    {
        /// <summary>
        /// Per-user config key under which the shortcut dictionary is stored, keyed by task type
        /// name.
        /// </summary>
        const string TaskTypeConfigKey = "config://SelbeRa/Accounting/TaskTypeConfig";
        const string WorkItemTaskTypesChangedTopic = "event://LANBEREX.Accounting/WorkItemTaskTypesChanged";

        ItemTrackingList<FormattedTaskType> taskTypes;
        TaskTypeConfig userConfig;

        public override void OnViewReady()
        {
            base.OnViewReady();
            taskTypes = new ItemTrackingList<FormattedTaskType>(AccountingService.FindWorkItemTaskTypes(new WorkItemTaskTypeCriteria())
                                                                .Select(tt => new FormattedTaskType(tt))
                                                                .ToList());
            // Rows added through the view get a FormattedTaskType that wraps a new TaskType.
            taskTypes.AddingNew += taskTypes_AddingNew;
            MergeUserConfigs();
            View.UpdateData(taskTypes);
        }

        void taskTypes_AddingNew(object sender, AddingNewEventArgs e)
        {
            e.NewObject = new FormattedTaskType(new TaskType());
        }

        public void Commit(bool? taskTypeMandatory, bool? onlyTaskTypesLinkedMatterRateSet)
        {
            // Returns early if OnViewReady has not run; the user's shortcuts are saved before, and
            // apart from, the task type save.
            if (taskTypes == null) return;
            SaveUserConfigs();
            var changes = taskTypes.GetChanges(EntityChangeType.Added | EntityChangeType.Updated).ToArray();
            var deleted = taskTypes.GetChanges(EntityChangeType.Deleted).ToArray();
            // Deleted items are sent by id only. The results are matched to changes by position,
            // so the service must return them in the same order and at least as many, or the loop
            // below throws IndexOutOfRangeException.
            var decorated = AccountingService.SaveWorkItemTaskTypes(changes.Select(ftt => ftt.Inner).ToArray(), deleted.Select(dtt => dtt.TaskTypeID).ToArray());

            for (int t = 0; t < changes.Length; t++)
            {
                changes[t].Decorate(decorated[t]);
            }

            var accountingConfig = AccountingService.GetAccountingConfig();
            // A null flag leaves the stored setting unchanged.
            if (taskTypeMandatory != null && accountingConfig.TaskTypeMandatory != taskTypeMandatory.GetValueOrDefault())
            {
                accountingConfig.TaskTypeMandatory = taskTypeMandatory.GetValueOrDefault();
                AccountingService.SaveAccountingConfig(accountingConfig);
            }
            if (onlyTaskTypesLinkedMatterRateSet != null && accountingConfig.OnlyTaskTypesLinkedMatterRateSet != onlyTaskTypesLinkedMatterRateSet)
            {
                accountingConfig.OnlyTaskTypesLinkedMatterRateSet = onlyTaskTypesLinkedMatterRateSet.GetValueOrDefault();
            }
            AccountingService.SaveAccountingConfig(accountingConfig);

            // Fired only after all the saves above have returned.
            WorkItem.EventTopics[WorkItemTaskTypesChangedTopic].Fire(this, EventArgs.Empty, null, PublicationScope.Global);
        }

        void MergeUserConfigs()
        {
            try
            {
                // Any failure to load or unpack, such as no saved config, drops to the catch and
                // starts an empty config, so the next save writes only the current shortcuts.
                userConfig = ConfigurationUtils.Unpack<TaskTypeConfig>(ConfigurationService.GetConfig(ConfigScopeType.User, TaskTypeConfigKey, "Global", Identity.UserID).ConfigData);

                foreach (FormattedTaskType tpType in taskTypes)
                {
                    // A stored shortcut that is empty or missing leaves the task type's own
                    // shortcut in place.
                    if (userConfig.UserShortcuts.ContainsKey(tpType.TaskTypeName) && !string.IsNullOrEmpty(userConfig.UserShortcuts[tpType.TaskTypeName]))
                    {
                        tpType.Shortcut = userConfig.UserShortcuts[tpType.TaskTypeName] ?? tpType.Shortcut;
                    }
                }
            }
            catch
            {
                //Config not found or doesnt deserialize properly
                userConfig = new TaskTypeConfig();
            }
        }

        void SaveUserConfigs()
        {
            // Types with an empty shortcut are left out. If two types share a name and both have
            // shortcuts, the first one's shortcut is kept.
            userConfig.UserShortcuts = taskTypes.Where(tt => !string.IsNullOrEmpty(tt.Shortcut)).GroupBy(tt => tt.TaskTypeName).ToDictionary(g => g.Key, g => g.First().Shortcut);
            ConfigurationService.SaveConfig(ConfigScopeType.User, TaskTypeConfigKey, "Global", ConfigurationUtils.Pack(userConfig), Identity.UserID);
        }

        public void SetAsGlobalConfigs()
        {
            // Copies each user shortcut into GlobalShortcut in memory only; nothing is saved here.
            foreach (FormattedTaskType tpType in taskTypes)
            {
                tpType.GlobalShortcut = tpType.Shortcut;
            }
        }
    }
}
