/*
 * Packages a workflow request to scan documents, storing a count and a mandatory flag as one
 * colon-separated string such as "3:True". The full constructor writes that string, and the
 * shorter one adds the no-broadcast constants. The Count and Mandatory properties split the string
 * again, each reading its own part.
 */
using System;

using CMS.Business.User;
using CMS.Business.DataDriven;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    [Serializable]
    public class DocumentScanActivityRequestInfo : AActivityRequestInfo
    {
        public int Count
        {
            get
            {
                var json = this.data.ToString().Split(':');
                // An empty first part gives 0 and "3:True" gives 3; a non-numeric part makes
                // Convert.ToInt32 throw FormatException.
                return string.IsNullOrEmpty(json[0]) ? 0 : Convert.ToInt32(json[0]);
            }
        }

        public bool Mandatory
        {
            get
            {
                var json = this.data.ToString().Split(':');
                // A missing or empty second part counts as mandatory; "3" gives true and "3:False"
                // gives false.
                return !(json.Length == 2 && !string.IsNullOrEmpty(json[1])) || Convert.ToBoolean(json[1]);
            }
        }

        #region Constructors
        
        public DocumentScanActivityRequestInfo()
            : base()
        {
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentScanActivityRequestInvoker, IxvoTor";
        }

        public DocumentScanActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, int count, bool mandatory)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, count, mandatory)
        {

        }

        public DocumentScanActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, int count, bool mandatory)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The bool is formatted by string.Format as "True" or "False", the form
            // Convert.ToBoolean expects.
            this.Data = string.Format("{0}:{1}", count.ToString(), mandatory);
            this.activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DocumentScanActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Properties
        public override string ModelId
        {
            get { return "oe.scanrequest"; }
        }
        #endregion
    }
}
