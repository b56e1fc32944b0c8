/*
 * Packages a workflow request to select a document. Its only input is a mandatory flag, kept as
 * the text "True" or "False" in the string data payload. Three shorter constructors chain to the
 * full one: the broadcast-less ones supply NO_BROADCAST values and the ones without a flag supply
 * true. Mandatory reads the flag back.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DocumentSelectActivityRequestInfo : AActivityRequestInfo
    {

        public bool Mandatory
        {
            get
            {
                // Null or empty data counts as mandatory. Otherwise Data is passed to
                // Convert.ToBoolean, so "False" yields false and text that is not a boolean throws
                // FormatException.
                return (string.IsNullOrEmpty((this.Data == null ? string.Empty : this.Data.ToString()))) || Convert.ToBoolean(this.Data);
            }
        }


        #region Constructors

        public DocumentSelectActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentSelectActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Defaults mandatory to true while keeping the caller's broadcast settings.
        /// </summary>
        public DocumentSelectActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : this(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, true)
        {

        }

        public DocumentSelectActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, true)
        {

        }

        public DocumentSelectActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, bool mandatory)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, mandatory)
        {

        }

        public DocumentSelectActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, bool mandatory)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // Stored as bool.ToString text so Mandatory can convert it back.
            this.Data = mandatory.ToString();
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentSelectActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties

        public override string ModelId
        {
            get { return "oe.selectdocequest"; }
        }
        #endregion
    }
}
