/*
 * Packages a workflow request to import documents. Two booleans are stored as one colon-separated
 * string, such as "True:False", in the string data payload. The constructor writes that string,
 * and the Clean and Mandatory properties split it back, each reading its own position.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DocumentImportActivityRequestInfo : AActivityRequestInfo
    {
        public bool Clean
        {
            get
            {
                var json = this.data.ToString().Split(':');
                // An empty first part reads as false; for data "True:False", Clean is true.
                return (!string.IsNullOrEmpty(json[0])) && Convert.ToBoolean(json[0]);
            }
        }

        public bool Mandatory
        {
            get
            {
                var json = this.data.ToString().Split(':');
                // Mandatory defaults to true when the second part is missing or empty, so data
                // "True" or "True:" gives true, while "True:False" parses to false.
                return !(json.Length == 2 && !string.IsNullOrEmpty(json[1])) || Convert.ToBoolean(json[1]);
            }
        }

        #region Constructors
        public DocumentImportActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentImportActivityRequestInvoker, IxvoTor";
        }

        public DocumentImportActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, bool clean, bool mandatory )
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, clean, mandatory)
        {

        }

        public DocumentImportActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, bool clean, bool mandatory)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // bool.ToString yields "True" or "False", which Convert.ToBoolean reads back in the
            // getters.
            this.Data = string.Format("{0}:{1}", clean.ToString(), mandatory.ToString());
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentImportActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties
        public override string ModelId
        {
            get { return "oe.docimportrequest"; }
        }
        #endregion
    }
}
