/*
 * Starts configured auto-start rules for case records after create, update, archive and
 * reactivate. Each post hook first asks AutoStartPersistence whether any rule exists for the case
 * model and that action. If so, it hands the record and user to a new thread, which fetches the
 * rules and calls the inherited Instantiate. The pre-create and pre-update hooks record which
 * attribute names were dirty, keyed by record ID in a static map shared by every instance. The
 * update worker takes that list out and runs a second, attribute-based Instantiate, while the
 * delete hooks and the other pre hooks only return true.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Data.Workflow;
using CMS.Business.Util;
using System.Threading;
using CMS.Business.DataDriven.Case;

namespace CMS.Business.Workflow.AutoStart
{
    public class AutoStartGenericCaseHook: AAutoStartHook, IAutoStartCrudHook
    {
        /// <summary>
        /// Maps record ID to dirty attribute names. It is static and concurrent because pre hooks
        /// write it on the caller's thread and the update worker removes entries on another thread.
        /// Example: record 42 saved with A and C dirty holds [A, C].
        /// </summary>
        static ConcurrentDictionary<int, List<string>> DIRTY_ATTRIBUTES = new ConcurrentDictionary<int, List<string>>();
        static readonly string GENERICCASE_ROLE = "GenericCase";

        #region ICrudHook 成员
        /// <summary>
        /// Shared instance created when the type loads; the public constructor still allows other
        /// instances, which share DIRTY_ATTRIBUTES but each load their own model.
        /// </summary>
        static IAutoStartCrudHook instance = new AutoStartGenericCaseHook();

        public static IAutoStartCrudHook Instance { get { return instance; } }

        /// <summary>
        /// Loads the case model from DDMdlCache on first read and keeps it. Its ModelName is the
        /// key for every rule lookup in this class, so a value set here changes which rules later
        /// lookups find.
        /// </summary>
        public IDataDrivenModel Model
        {
            get
            {
                if (model == null)
                {
                    model = DDMdlCache.Instance.GetModel(KnownDataDrivenEntities.CASE);
                }
                return model;
            }

            set
            {
                model = value;
            }
        }
        private IDataDrivenModel model = null;

        public AutoStartGenericCaseHook()
        {

        }

        /// <summary>
        /// Dirty fields are also stored on create; they stay until that record's next pre-update
        /// replaces or removes them.
        /// </summary>
        public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // Only dirty attribute names are collected. An empty list is not stored, so a create
            // with nothing dirty leaves any entry already held for this ID as it is.
            List<string> dirtys = new List<string>();
            foreach (IDataDrivenAttribute attr in ddInfo.Attributes)
            {
                if (attr.IsDirty == false)
                    continue;
                dirtys.Add(attr.Model.Name);
            }
            if (dirtys.Count > 0)
                DIRTY_ATTRIBUTES[ddInfo.ID] = dirtys;
            return true;
        }

        /// <summary>
        /// The count check keeps a thread from starting when no AfterCreate rule exists. The hook
        /// returns true at once either way, so rule results and errors never reach the caller.
        /// </summary>
        public bool PostCreateHook(IDataDrivenInfo ddInfo, CMS.Business.User.IUserInfo userInfo)
        {
            //case创建自动启动执行器
            if(AutoStartPersistence.Instance.FindCount(Model.ModelName, AutoStartAction.AfterCreate)> 0)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(_PostCreateHook));
                // Record and user travel in one object array because ParameterizedThreadStart
                // passes a single argument; the worker unpacks them in the same order.
                thread.Start(new object[] { ddInfo, userInfo });
            }
             
            return true;
        }

        private void _PostCreateHook(object data)
        {
            try
            { 
                object[] paramers = data as object[];
                IDataDrivenInfo ddInfo = paramers[0] as IDataDrivenInfo;
                IUserInfo userInfo = paramers[1] as IUserInfo;
                // The rules are fetched again here on the worker thread rather than carried over
                // from the count check.
                Instantiate(ddInfo, new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo), userInfo, AutoStartPersistence.Instance.Find(Model.ModelName, AutoStartAction.AfterCreate));
            }
            catch (Exception exec)
            {
                // Any failure in the worker is logged and dropped, since nothing waits on this
                // thread.
                CMSLogger.Logger.Error(exec);
            }
        }

        public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            List<string> updateAttrs = new List<string>();
            foreach (IDataDrivenAttribute attr in ddInfo.Attributes)
            {
                if (attr.IsDirty == false)
                    continue;
                updateAttrs.Add(attr.Model.Name);
            }
            // Unlike create, an update with nothing dirty removes the entry, so the update worker
            // cannot pick up names from an earlier save. Example: a save with only B dirty stores
            // [B]; a later save with nothing dirty deletes it.
            if (updateAttrs.Count > 0)
                DIRTY_ATTRIBUTES[ddInfo.ID] = updateAttrs;
            else
            {
                List<string> stale;
                DIRTY_ATTRIBUTES.TryRemove(ddInfo.ID, out stale);
            }
            return true;
        }

        public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            //case更新自动启动执行器
            if (AutoStartPersistence.Instance.FindCount(Model.ModelName, AutoStartAction.AfterUpdate) > 0)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(_PostUpdateHook));
                thread.Start(new object[] { ddInfo, userInfo });
            }
            return true;
        }
        private void _PostUpdateHook(object data)
        {
            try
            {
                object[] paramers = data as object[];
                IDataDrivenInfo ddInfo = paramers[0] as IDataDrivenInfo;
                IUserInfo userInfo = paramers[1] as IUserInfo;
                ICaseInfoDescriptor caseDescriptor = new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo);
                // The rule-based start runs first for every AfterUpdate rule, whatever changed.
                Instantiate(ddInfo, caseDescriptor, userInfo, AutoStartPersistence.Instance.Find(Model.ModelName, AutoStartAction.AfterUpdate));
                List<String> updateAttrs = null;
                // TryRemove reads and clears in one step, so each stored list drives the
                // attribute-based start at most once. With no entry, the worker stops after the
                // general start.
                if (DIRTY_ATTRIBUTES.TryRemove(ddInfo.ID, out updateAttrs) == false || updateAttrs == null) return;

                // The attribute-based start receives the dirty names, the action and the case
                // model name.
                Instantiate(updateAttrs, ddInfo, caseDescriptor, userInfo, AutoStartAction.AfterUpdate, Model.ModelName);
            }
            catch (Exception exec)
            {
                CMSLogger.Logger.Error(exec);
            }
        }

        public bool PreDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        public bool PostDeleteHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }


        public bool PreArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }


        /// <summary>
        /// case归档自动启动执行器
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // Archive follows the create pattern with AfterArchive rules and has no
            // attribute-based step.
            if (AutoStartPersistence.Instance.FindCount(Model.ModelName, AutoStartAction.AfterArchive) > 0)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(_PostArchiveHook));
                thread.Start(new object[] { ddInfo, userInfo });
            }
            return true;
        }

        private void _PostArchiveHook(object data)
        {
            try
            {
                object[] paramers = data as object[];
                IDataDrivenInfo ddInfo = paramers[0] as IDataDrivenInfo;
                IUserInfo userInfo = paramers[1] as IUserInfo;
                Instantiate(ddInfo, new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo), userInfo, AutoStartPersistence.Instance.Find(Model.ModelName, AutoStartAction.AfterArchive));
            }
            catch (Exception exec)
            {
                CMSLogger.Logger.Error(exec);
            }
        }

        public bool PreReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }

        /// <summary>
        /// 重开
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <param name="userInfo"></param>
        public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // Reactivate follows the same pattern with AfterReactivate rules.
            if (AutoStartPersistence.Instance.FindCount(Model.ModelName, AutoStartAction.AfterReactivate) > 0)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(_PostReactivateHook));
                thread.Start(new object[] { ddInfo, userInfo });
            }
            return true;
        }
        private void _PostReactivateHook(object data)
        {
            try
            {
                object[] paramers = data as object[];
                IDataDrivenInfo ddInfo = paramers[0] as IDataDrivenInfo;
                IUserInfo userInfo = paramers[1] as IUserInfo;
                Instantiate(ddInfo, new CaseInfoDescriptor(ddInfo as IDataDrivenCaseInfo), userInfo, AutoStartPersistence.Instance.Find(Model.ModelName, AutoStartAction.AfterReactivate));
            }
            catch (Exception exec)
            {
                CMSLogger.Logger.Error(exec);
            }
        }

        #endregion

    }
}
