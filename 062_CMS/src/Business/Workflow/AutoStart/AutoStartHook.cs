/*
 * Starts auto-start rules for any data-driven record after create, update, archive and reactivate,
 * keying rules by each record's own model name. Each post hook checks AutoStartPersistence for a
 * rule count. It then runs the lookup and the inherited Instantiate on a new thread, using a
 * descriptor built by ConvertUtil. Pre-update stores the names of dirty attributes by record ID in
 * a static map, and the update worker removes them to run an attribute-based start. The remaining
 * hooks only return true.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Data.Workflow;
using System.Threading;

namespace CMS.Business.Workflow.AutoStart
{
    public class AutoStartHook: AAutoStartHook,IAutoStartCrudHook 
    {
        /// <summary>
        /// Dirty attribute names per record ID, written by PreUpdateHook on the caller's thread and
        /// taken out by the update worker. It is static, so all instances share it.
        /// </summary>
        static ConcurrentDictionary<int, List<string>> DIRTY_ATTRIBUTES = new ConcurrentDictionary<int, List<string>>();

        #region ICrudHook 成员

        /// <summary>
        /// Always returns null and ignores assignment; the hooks read the model from each record
        /// instead.
        /// </summary>
        public IDataDrivenModel Model
        {
            get
            {
                return null;
            }
            set
            {
            }
        }

        public bool PreCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            return true;
        }
        public bool PostCreateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // ddInfo.Model must be set on every record passed in, since its ModelName selects the
            // rules. The thread starts only when at least one AfterCreate rule exists.
            if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterCreate) > 0)
            {
                Thread thread = new Thread(new ParameterizedThreadStart(_PostCreateHook));
                // The array order, record then user, must match how the worker unpacks it.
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
                // ConvertUtil builds the descriptor for any record type, where the case hook
                // builds a case-specific one.
                IDDInfoDescriptor descriptor = ConvertUtil.ToDescriptor(ddInfo);
                // Rules are stored under the model name, as the count check above finds them.
                Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterCreate));
            }
            catch (Exception exec)
            {
                // Errors are only logged; the hook has already returned true to its caller.
                CMSLogger.Logger.Error(exec);
            }
        }

        public bool PreUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // Only dirty attribute names are stored, and nothing when none is dirty; an entry
            // already held for this ID then stays in place. Example: A and C dirty out of A, B, C
            // stores [A, C].
            List<string> updateAttrs = new List<string>();
            foreach (IDataDrivenAttribute attr in ddInfo.Attributes)
            {
                if (attr.IsDirty == false)
                    continue;
                updateAttrs.Add(attr.Model.Name);
            }
            if (updateAttrs.Count > 0)
                DIRTY_ATTRIBUTES[ddInfo.ID] = updateAttrs;
            return true;
        }

        public bool PostUpdateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterUpdate) > 0)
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
                IDDInfoDescriptor descriptor = ConvertUtil.ToDescriptor(ddInfo);
                // The general AfterUpdate start runs before the attribute-based one, regardless of
                // which attributes changed.
                Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterUpdate));
                List<String> updateAttrs = null;
                // TryRemove reads and clears in one step, so one stored list feeds at most one
                // attribute-based start. Without an entry, the worker ends here.
                if (DIRTY_ATTRIBUTES.TryRemove(ddInfo.ID, out updateAttrs) == false || updateAttrs == null) return;
                // An empty string is passed as the last argument, where the case hook passes its
                // model name.
                Instantiate(updateAttrs, ddInfo, descriptor, userInfo, AutoStartAction.AfterUpdate, "");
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

        public bool PostArchiveHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            // Archive and reactivate follow the create pattern with their own action and have no
            // attribute-based step.
            if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterArchive) > 0)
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
                IDDInfoDescriptor descriptor = ConvertUtil.ToDescriptor(ddInfo);
                Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterArchive));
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

        public bool PostReactivateHook(IDataDrivenInfo ddInfo, IUserInfo userInfo)
        {
            if (AutoStartPersistence.Instance.FindCount(ddInfo.Model.ModelName, AutoStartAction.AfterReactivate) > 0)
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
                IDDInfoDescriptor descriptor = ConvertUtil.ToDescriptor(ddInfo);
                Instantiate(ddInfo, descriptor, userInfo, AutoStartPersistence.Instance.Find(ddInfo.Model.ModelName, AutoStartAction.AfterReactivate));
            }
            catch (Exception exec)
            {
                CMSLogger.Logger.Error(exec);
            }
        }
        #endregion

    }
}
