/*
 * A serializable workflow request for creating a new Speechwrite dictation. It names the invoker
 * type by an assembly-qualified string, so the type is resolved by name at run time, and it
 * carries a fixed title, a fixed data string and a fixed model ID.
 */
using System;

using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Workflow.Requests;
using CMS.Business.Workflow.Activities;
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using CMS.Business.User;
using System.Data.SqlClient;

using CMS.Ui.Workflow.Activities;

namespace CMS.Ralvebex.Shared
{
    [Serializable]
    public class CreateSpeechwriteDictationActivityRequestInfo : AActivityRequestInfo
    {
        public CreateSpeechwriteDictationActivityRequestInfo()
        {
            // The parameterless constructor sets only the invoker class name and leaves every
            // other field at its default.
            activityRequestInvokerClassname = "CMS.Ralvebex.Ui.SpeechwriteActivityRequestInvoker, RalvebexUiLibrary";
        }

        /// <summary>
        /// Forwards with AActivityV2's no-broadcast values, so the request is not broadcast.
        /// </summary>
        public CreateSpeechwriteDictationActivityRequestInfo(int requestId, Guid instanceId,
                                                      IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo)
        {
        }

        public CreateSpeechwriteDictationActivityRequestInfo(int requestId, Guid instanceId,
                                                      IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, "New Speechwrite Dictation", instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            this.Data = "New Speechwrite Dictation";
            activityRequestInvokerClassname = "CMS.Ralvebex.Ui.SpeechwriteActivityRequestInvoker, RalvebexUiLibrary";
        }

        /// <summary>
        /// A constant model ID shared by every instance.
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.createspeechwritedictation";
            }
        }
    }
}
