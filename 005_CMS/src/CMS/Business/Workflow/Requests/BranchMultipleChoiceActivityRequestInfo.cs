using System;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// Defines the request asking the user to choose from the options of a branch
    /// </summary>
    [Serializable]
    public class BranchMultipleChoiceActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// Falls back to a fresh empty data object when Data holds something else, such as the
        /// empty string left by the parameterless constructor. Options and Cardinality therefore
        /// read from that empty object rather than failing on the wrong type.
        /// </summary>
        private BranchMultipleChoiceActivityRequestData _Options
        {
            get { return ( Data is BranchMultipleChoiceActivityRequestData ) ? Data as BranchMultipleChoiceActivityRequestData : new BranchMultipleChoiceActivityRequestData(); }
        }

        public Dictionary<int, string> Options
        {
            get { return _Options.Options; }
        }

        public BranchMultipleChoiceOptions Cardinality
        {
            get { return _Options.Cardinality; }
        }

        #region ctor

        /// <summary>
        /// Initializes a new instance of the BranchMultipleChoiceActivityRequestInfo class
        /// </summary>
        public BranchMultipleChoiceActivityRequestInfo()
        {
            // Data stays the base empty string here until a deserializer or caller sets it. Until
            // then Options and Cardinality come from the empty fallback.
            DataFactory = ActivityRequestDataBranchMultipleChoiceFactory.Instance;
            // Assembly-qualified name of the invoker that carries out this request. It must match
            // the type and assembly names exactly.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.BranchMultipleChoiceActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// Initializes a new instance of the BranchMultipleChoiceActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="cardinality">The cardinality for each option in selection (multiple or single choice)</param>
        /// <param name="options">The options to for the user to select from</param>
        public BranchMultipleChoiceActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, BranchMultipleChoiceOptions cardinality, Dictionary<int, string> options )
            : this( requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, cardinality, options )
        {
        }

        /// <summary>
        /// Initializes a new instance of the BranchMultipleChoiceActivityRequestInfo class
        /// </summary>
        /// <param name="requestId">The ID of the request created by the user</param>
        /// <param name="name">The name of the action</param>
        /// <param name="instanceId">The id of the instance of the workflow generating the request</param>
        /// <param name="sourceObject">The subject of the request</param>
        /// <param name="broadcast">true if the result of the activity should be broadcast, false otherwise</param>
        /// <param name="broadcastId">The id of the broadcast branch the activity resides</param>
        /// <param name="userInfo">The user information from whose credentials to run the request</param>
        /// <param name="cardinality">The cardinality for each option in selection (multiple or single choice)</param>
        /// <param name="options">The options to for the user to select from</param>
        public BranchMultipleChoiceActivityRequestInfo( int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, BranchMultipleChoiceOptions cardinality, Dictionary<int, string> options )
            : base( requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataBranchMultipleChoiceFactory.Instance )
        {
            // The options are wrapped in the data type that _Options expects.
            Data = new BranchMultipleChoiceActivityRequestData( cardinality, options );
            // Repeats the factory that the base constructor already received.
            dataFactory = ActivityRequestDataBranchMultipleChoiceFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.BranchMultipleChoiceActivityRequestInvoker, IxvoTor";
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Gets the model id of the request
        /// </summary>
        public override string ModelId
        {
            get { return "oe.branchmulti"; }
        }

        #endregion
    }
}
