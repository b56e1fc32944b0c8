/*
 * Decides whether a client or case record is locked down, based on a safe list read once from
 * remote configuration. The single instance, built on first access to Instance, loads that list
 * and sorts data-driven model IDs into client and case models. IsLockedDown maps a model ID to the
 * generic key oe.client or oe.case, then checks whether the key-id pair appears on the safe list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CMS.Ui.Util;

using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.Util;
using CMS.Business.Configuration;

namespace CMS.Ui.Forms
{
    public class InfoSecurityLockdown
    {
        private static InfoSecurityLockdown _instance;
        /// <summary>
        /// Created on first read, without any locking.
        /// </summary>
        public static InfoSecurityLockdown Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new InfoSecurityLockdown();
                }
                return _instance;
            }
        }

        private List<string> _lockdownAllExceptInfos = null;
        private List<string> _caseModelIds = null;
        private List<string> _clientModelIds = null;

        private InfoSecurityLockdown()
        {
            _lockdownAllExceptInfos = new List<string>();

            IRemoteConfiguration configServer = (IRemoteConfiguration)SessionResolver.Resolve(typeof(IRemoteConfiguration), ConfigurationMgmtSessionName.NAME);
            // The setting is a ';'-separated list such as oe.client-42;oe.case-7. Only entries
            // that split on '-' into exactly two non-empty parts are kept, and each is kept once.
            string lockdownAllExceptInfos = configServer.GetConfigString("cms.info.lockdown.all.except", string.Empty);
            foreach (string lockdownAllExceptInfo in lockdownAllExceptInfos.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] safeListInfoInfo = lockdownAllExceptInfo.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                if (safeListInfoInfo.Length == 2 && !_lockdownAllExceptInfos.Contains(lockdownAllExceptInfo))
                {
                    _lockdownAllExceptInfos.Add(lockdownAllExceptInfo);
                }
            }

            _clientModelIds = new List<string>();
            _caseModelIds = new List<string>();
            // Models that are neither client nor case models go into neither list.
            foreach(IDataDrivenModel model in DDMdlCache.Instance.GetModels(true).Values)
            {
                if(model is IDataDrivenClientModel)
                {
                    _clientModelIds.Add(model.ID);
                }
                else if(model is IDataDrivenCaseModel)
                {
                    _caseModelIds.Add(model.ID);
                }
            }
        }

        public bool IsLockedDown(string modelId, int id)
        {
            // An empty safe list turns lockdown off for every record.
            if(_lockdownAllExceptInfos.Count == 0)
            {
                return false;
            }
            //We don't want to differentiate safe lists between all types of clients or all types of cases.
            if(_clientModelIds.Contains(modelId))
            {
                modelId = "oe.client";
            } 
            else if(_caseModelIds.Contains(modelId))
            {
                modelId = "oe.case";
            }

            // For example, a record of any client model with id 42 is locked unless oe.client-42
            // is listed. Records of other models are never locked.
            if(modelId == "oe.client" || modelId == "oe.case")
            {
                string key = string.Format("{0}-{1}", modelId, id);
                return !_lockdownAllExceptInfos.Contains(key);
            }
            return false;
        }

    }
}
