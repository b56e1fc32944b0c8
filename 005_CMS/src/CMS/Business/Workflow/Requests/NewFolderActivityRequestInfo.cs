/*
 * Builds the request that asks the client to make a folder: the folder name travels in a
 * NewFolderActivityRequestData payload tied to the new-folder data factory, and the client runs it
 * through the named invoker type.
 */
using System;

using CMS.Business.User;
using CMS.Ui.Workflow.Activities;
using CMS.Business.DataDriven;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Request that asks the client to make a folder.
    /// </summary>
    [Serializable]
    public class NewFolderActivityRequestInfo : AActivityRequestInfo
    {
        #region Constructors
        public NewFolderActivityRequestInfo()
            : base()
        {
            // Deserialization path, where the base gets no factory, so the new-folder factory is
            // set here.
            this.DataFactory = ActivityRequestNewFolderFactory.Instance;
            // The client resolves this assembly-qualified name to its handler, so it must match
            // the invoker type exactly.
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.NewFolderActivityRequestInvoker, IxvoTor";
        }

        public NewFolderActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string folder, string parent)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestNewFolderFactory.Instance)
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.NewFolderActivityRequestInvoker, IxvoTor";
            NewFolderActivityRequestData data = new NewFolderActivityRequestData(folder);
            this.Data = data;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Model key, matched as an exact string, so changing it breaks matching for stored or
        /// in-flight requests.
        /// </summary>
        public override string ModelId
        {
            // Model key for new-folder requests.
            get { return "oe.newfolderrequest"; }
        }
        #endregion

    }
}
