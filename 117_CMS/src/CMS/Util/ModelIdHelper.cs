using CMS.Business.Client;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using System;
using System.Collections.Generic;

namespace CMS.Util
{
    /// <summary>
    /// Class designed to return back the correct model id of the ddInfo provided
    /// </summary>
    public class ModelIdHelper
    {
        #region private functions
        /// <summary>
        /// Constructor
        /// </summary>
        private ModelIdHelper()
        {
            CaseModelIds = new List<string>();
            // Builds the lists once from the model cache. If several client models exist, the last
            // one seen wins.
            var baseModels = DDMdlCache.Instance.GetModels(true);
            foreach (IDataDrivenModel m in baseModels.Values)
            {
                if (m is IDataDrivenClientModel)
                    ClientModelId = m.ID;
                else if (m is IDataDrivenCaseModel)
                    CaseModelIds.Add(m.ID);

            }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Get the associated model id that the contact, doc, client or case is related to.
        /// </summary>
        /// <param name="ddInfo"></param>
        /// <returns></returns>
        public string GetModelId(IDataDrivenInfo ddInfo)
        {
            if (ddInfo == null)
                return string.Empty;

            // Every case model id maps to the common "oe.case". The client model id maps to
            // "oe.client"; other model ids return an empty string.
            if (string.Compare(ddInfo.ModelId, "oe.case", StringComparison.CurrentCulture) == 0 || CaseModelIds.Contains(ddInfo.ModelId))
            {
                return "oe.case";
            }
            else if (string.Compare(ddInfo.ModelId, "oe.client", StringComparison.CurrentCulture) == 0
                || string.Compare(ddInfo.ModelId, ClientModelId, StringComparison.CurrentCulture) == 0)
            {
                return "oe.client";
            }

            return string.Empty;
        }

        /// <summary>
        /// Get the model id from the Info Descriptor
        /// </summary>
        /// <param name="oid">the info descript</param>
        /// <returns></returns>
        public string GetModeId(IDDInfoDescriptor oid)
        {
            // Checks the descriptor's type before its ModelId, so case, client and document
            // descriptors always report the common id.
            if (oid == null)
                return string.Empty;

            if (oid is ICaseInfoDescriptor)
            {
                return "oe.case";
            }
            else if (oid is IClientInfoDescriptor)
            {
                return "oe.client";
            }
            else if (oid is IDocumentInfoDescriptor)
            {
                return "oe.doc";
            }

            return oid.ModelId;
        }
        #endregion
        #region public variables
        /// <summary>
        /// The model Id of the Client Model
        /// </summary>
        public string ClientModelId { get; private set; }
        /// <summary>
        /// The model Ids of the Case Models
        /// </summary>
        public List<string> CaseModelIds { get; private set; }
        /// <summary>
        /// The singleton instance of the MODELIDHELPER
        /// </summary>
        public static ModelIdHelper Instance
        {
            get
            {
                // Lazy creation with no locking; concurrent first calls can each build an
                // instance.
                if (_instance == null)
                {
                    _instance = new ModelIdHelper();
                }
                return _instance;
            }
        }

        /// <summary>
        /// private singleton instance variable
        /// </summary>
        private static ModelIdHelper _instance;
        #endregion
    }
}
