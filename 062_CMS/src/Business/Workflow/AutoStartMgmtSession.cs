/*
 * Manages auto-start records and the data-driven models that carry auto-start hooks. Save and
 * Delete go through AutoStartPersistence and, only on success, fire a create, update or delete
 * notification naming the acting user. The Get overloads are plain persistence lookups.
 * ComponentStartupPhase2 scans every cached data-driven model for hook classes that build into
 * IAutoStartCrudHook, and AutoStartModels is derived from those hooks, so startup phase 2 must
 * have run before that property is read.
 */
using System;
using System.Collections.Generic;

using CMS.Data.Workflow;
using CMS.Business;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Notification;
using CMS.Util;
using CMS.Business.DataDriven;
using CMS.Business.Doc;
using CMS.Business.Process;
using CMS.Business.Configuration;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Auto Start Session
    /// </summary>
    public class AutoStartMgmtSession : ADataDrivenMgmtSession, IAutoStartMgmtSession
    {
        /// <summary>
        /// Null until ComponentStartupPhase2 fills it, so reading AutoStartModels before then
        /// throws.
        /// </summary>
        List<IAutoStartCrudHook> hooks = null;

        /// <summary>
        /// AutoStartMgmtSession constructor
        /// </summary>
        public AutoStartMgmtSession()
        {
        }

        /// <summary>
        /// Return the session name
        /// </summary>
        public override string Name
        {
            get
            {
                return AutoStartConstants.SESSION_NAME;
            }
        }

        /// <summary>
        /// Override to create initial state
        /// </summary>
        /// <returns></returns>
        public override bool ComponentStartupPhase2()
        {
            // Rebuilt from scratch on each startup call, so a repeated call does not add the same
            // hooks twice.
            hooks = new List<IAutoStartCrudHook>();

            Dictionary<string, IDataDrivenModel> models = DDMdlCache.Instance.GetModels(true);
            foreach (IDataDrivenModel model in models.Values)
            {
                foreach (ClassInitialiser ci in model.HookClasses)
                {
                    try
                    {
                        // Hook classes of other kinds fail the as-cast and are skipped. A class
                        // that throws while being built is dropped by the empty catch, so the
                        // remaining classes and models are still scanned.
                        IAutoStartCrudHook hook = ci.GetClass() as IAutoStartCrudHook;

                        if (hook == null)
                        {
                            continue;
                        }

                        // Each hook keeps the model it came from, which AutoStartModels reads
                        // back.
                        hook.Model = model;
                        hooks.Add(hook);
                    }
                    catch (Exception)
                    {
                    }
                }
            }

            // The base startup runs only after the hooks are collected.
            return base.ComponentStartupPhase2();
        }

        /// <summary>
        /// Return all the models that have autostart hooks
        /// </summary>
        public List<IDataDrivenModel> AutoStartModels
        {
            get
            {
                // Distinct models in hook order, using the list's equality check. For example,
                // hooks for models A, A and B give [A, B], and hooks with no model are left out.
                List<IDataDrivenModel> autoStartModels = new List<IDataDrivenModel>();
                foreach (IAutoStartCrudHook hook in hooks)
                {
                    if (hook.Model == null)
                    {
                        continue;
                    }

                    if (!autoStartModels.Contains(hook.Model))
                    {
                        autoStartModels.Add(hook.Model);
                    }
                }
                return autoStartModels;
            }
        }

        /// <summary>
        /// Save
        /// </summary>
        /// <param name="autoStartInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool Save(ref IAutoStartInfo autoStartInfo, IUserInfo userInfo)
        {
            try
            {
                // An ID of -1 marks a record not yet stored. This is read before saving, so the
                // notification type reflects the record as the caller passed it in.
                bool exists = (autoStartInfo.ID != -1);

                if (!AutoStartPersistence.Instance.Save(ref autoStartInfo))
                {
                    return false;
                }

                // userInfo.ID is the acting user. If userInfo is null this line throws, and the
                // catch logs the error and returns false, even though the record was already
                // saved.
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(AutoStartConstants.AUTO_START,
                    (exists ? NotificationType.UPDATE : NotificationType.CREATE),
                    autoStartInfo, userInfo.ID));

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Delete
        /// </summary>
        /// <param name="autoStartInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool Delete(IAutoStartInfo autoStartInfo, IUserInfo userInfo)
        {
            try
            {
                if (!AutoStartPersistence.Instance.Delete(autoStartInfo))
                {
                    return false;
                }

                // The delete notification carries the same record object that was passed in.
                NotificationMgmtSessionSingleton.Session.Fire(new ObjectEventArgs(AutoStartConstants.AUTO_START,
                    NotificationType.DELETE, autoStartInfo, userInfo.ID));

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Delete all the auto start info for a document
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <param name="userInfo"></param>
        /// <returns></returns>
        public bool Delete(IDocumentInfo documentInfo, IUserInfo userInfo)
        {
            try
            {
                // Each record found for the document is deleted through the single-record Delete,
                // so each deletion fires its own notification, and a failure does not stop the
                // loop.
                List<IAutoStartInfo> autoStartInfos = Get(documentInfo);
                bool modified = false;
                foreach (IAutoStartInfo autoStartInfo in autoStartInfos)
                {
                    bool success = Delete(autoStartInfo, userInfo);
                    // modified becomes true at the first successful delete and stays true. For
                    // example, results false, true, false give true, and a document with no
                    // records gives false.
                    if (!modified)
                    {
                        modified = success;
                    }
                }
                return modified;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Get all the auto start info objects
        /// </summary>
        /// <returns></returns>
        public List<IAutoStartInfo> Get()
        {
            // The lookups below pass straight to persistence with no catch, unlike Save and
            // Delete, so their exceptions reach the caller.
            return AutoStartPersistence.Instance.Find();
        }

        /// <summary>
        /// Find by model and action
        /// </summary>
        /// <param name="model"></param>
        /// <param name="action"></param>
        /// <returns></returns>
        public List<IAutoStartInfo> Get(string model, AutoStartAction action)
        {
            return AutoStartPersistence.Instance.Find(model, action);
        }

        /// <summary>
        /// Find by document
        /// </summary>
        /// <param name="documentInfo"></param>
        /// <returns></returns>
        public List<IAutoStartInfo> Get(IDocumentInfo documentInfo)
        {
            return AutoStartPersistence.Instance.Find(documentInfo);
        }
    }
}
