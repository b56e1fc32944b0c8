using System;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Ui.Workflow.Activities;

namespace CMS.Business.Workflow.Requests
{
    /// <summary>
    /// ReassignUser request information
    /// </summary>
    [Serializable]
    public class ReassignUserActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public ReassignUserActivityRequestInfo()
        {
            // The parameterless constructor exists for deserialization; it only sets the invoker
            // type name, so Data and the base fields stay at whatever the base type gives them
            // until the serializer fills them in.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ReassignUserActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>        
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="userToResolve">User to resolve.</param>
        /// <param name="userIdToResolve">User identifier to resolve</param>
        public ReassignUserActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string userToResolve, string userIdToResolve)
            : base(requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // Data is stored as "user:id", which is the form ResolveUserActivityRequestInfo.User
            // and UserId split on. A colon inside the user text would shift the split, and null
            // arguments format as empty, so "john" with a null id gives "john:".
            Data = string.Format("{0}:{1}", userToResolve, userIdToResolve);
            // The invoker is named by an assembly-qualified string rather than a type reference,
            // so renaming or moving the invoker class or its assembly breaks this request at run
            // time, not at compile time.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ReassignUserActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                // This model id is the same one ResolveUserActivityRequestInfo returns, so
                // anything keyed on ModelId cannot tell a reassign request from a resolve request.
                return "oe.resolveuserreqinfo";
            }
        }
    }

    /// <summary>
    /// RequestAcknowledgement request information
    /// </summary>
    [Serializable]
    public class RequestAcknowledgementActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public RequestAcknowledgementActivityRequestInfo()
        {
            // The default constructor sets the same invoker name as the full constructor so a
            // deserialized request reaches the same invoker as a freshly built one; both strings
            // must change together.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RequestAcknowledgementActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>        
        /// <param name="userInfo">Assigned user</param>                
        /// <param name="message">Message</param>
        public RequestAcknowledgementActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string message)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, message)
        {
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="broadcast">Broadcast it?</param>
        /// <param name="broadcastId">RequestId for the broadcast (same requestId for all broadcast activity requests)</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="message">Message</param>
        public RequestAcknowledgementActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string message)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The message is stored as-is as the string payload; the string data factory passed to
            // the base expects Data to be a string.
            Data = message;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RequestAcknowledgementActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.requestackreqinfo";
            }
        }
    }

    /// <summary>
    /// RequestSignoff request information
    /// </summary>
    [Serializable]
    public class RequestSignoffActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public RequestSignoffActivityRequestInfo()
        {
            // Kept identical to the invoker name in the full constructor so a deserialized request
            // resolves to the same invoker.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RequestSignoffActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>        
        /// <param name="userInfo">Assigned user</param>                
        /// <param name="message">Message</param>
        public RequestSignoffActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string message)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, message)
        {
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="broadcast">Broadcast it?</param>
        /// <param name="broadcastId">RequestId for the broadcast (same requestId for all broadcast activity requests)</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="message">Message</param>
        public RequestSignoffActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string message)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The message is stored as-is as the string payload handled by the string data
            // factory.
            Data = message;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RequestSignoffActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.reqsignoffreqinfo";
            }
        }
    }

    /// <summary>
    /// ResolveUser request information
    /// </summary>
    [Serializable]
    public class ResolveUserActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// The marker is a prefix of Name for parallel-branch requests. ParallelId tests for it
        /// with StartsWith, then splits on ':', so the marker must never contain a colon.
        /// </summary>
        public static readonly string PARALLEL_USER_RESOLVE = "¿_pl_¿";
        /// <summary>
        /// -1 marks the principal, non-parallel request. ParallelId also returns it for any Name it
        /// cannot parse, so a real parent request id of -1 cannot be told apart from "not
        /// parallel".
        /// </summary>
        public static readonly int PRINCIPAL_REQUEST_ID = -1;

        /// <summary>
        /// Accessor to User
        /// </summary>
        public string User
        {
            get
            {
                // Only the first two colon-separated parts are read. "a:b:c" gives User "a" and
                // UserId "b", and a Data with no colon gives empty strings instead of an
                // exception.
                if (Data is string && (Data as string).IndexOf(":") != -1)
                    return (Data as string).Split(':')[0];
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// Accessor to User ID
        /// </summary>
        public string UserId
        {
            get
            {
                // The colon check guarantees at least two parts, so index 1 always exists. A
                // trailing colon, as in "john:", yields an empty UserId.
                if (Data is string && (Data as string).IndexOf(":") != -1)
                    return (Data as string).Split(':')[1];
                else
                    return string.Empty;
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        public ResolveUserActivityRequestInfo()
        {
            // Kept identical to the invoker name in both full constructors so a deserialized
            // request resolves to the same invoker.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ResolveUserActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>        
        /// <param name="userInfo">Assigned user</param>
        /// <param name="userToResolve">User to resolve.</param>
        /// <param name="userIdToResolve">User identifier to resolve</param>
        public ResolveUserActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string userToResolve, string userIdToResolve)
            : base(requestId, name, instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // Same "user:id" layout that the User and UserId accessors split on.
            Data = string.Format("{0}:{1}", userToResolve, userIdToResolve);
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ResolveUserActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// This constructor builds a parallel-branch request. Its Name becomes marker + ":" +
        /// parentRequestId, the only form ParallelId parses back to a number; for parent 42, Name
        /// is the marker, a colon, then "42".
        /// </summary>
        public ResolveUserActivityRequestInfo(int requestId, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string userToResolve, string userIdToResolve, int parentRequestId)
            : base(requestId, string.Format("{0}:{1}", PARALLEL_USER_RESOLVE, parentRequestId), instanceId, sourceObject, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // Same "user:id" payload as the principal request, so User and UserId read both kinds
            // alike.
            Data = string.Format("{0}:{1}", userToResolve, userIdToResolve);
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.ResolveUserActivityRequestInvoker, IxvoTor";
        }


        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.resolveuserreqinfo";
            }
        }


        /// <summary>
        /// Is a request for resolve User?
        /// </summary>
        public bool IsRequest
        {
            get
            {
                // True for the principal request and also for any request whose Name is missing,
                // malformed, or holds a non-numeric parent id, because ParallelId returns -1 in
                // all those cases.
                return ParallelId == PRINCIPAL_REQUEST_ID;
            }
        }

        /// <summary>
        /// Return ParallelId only if it is request for a parallel branch
        /// </summary>
        public int ParallelId
        {
            get
            {
                try
                {
                    // Any ordinary request name, that is one without the marker prefix, is treated
                    // as the principal request. A null Name throws here and falls through to the
                    // catch, giving -1.
                    if (!Name.StartsWith(PARALLEL_USER_RESOLVE))
                        return PRINCIPAL_REQUEST_ID;

                    string[] data = Name.Split(':');
                    // Exactly two parts are required: the marker and the parent id. A name such as
                    // marker + ":5:x" counts as principal rather than a branch of 5.
                    if (data.Length != 2)
                        return PRINCIPAL_REQUEST_ID;

                    // A non-numeric or out-of-range id throws and is caught below, so this getter
                    // never throws.
                    return Convert.ToInt32(data[1]);
                }
                catch (Exception)
                {
                    // Any parse failure maps to the principal id rather than propagating, so
                    // callers cannot tell a malformed name from a genuine principal request.
                    return PRINCIPAL_REQUEST_ID;
                }
            }
        }
    }

    /// <summary>
    /// RunReport request information
    /// </summary>
    [Serializable]
    public class RunReportActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public RunReportActivityRequestInfo()
        {
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RunReportActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>        
        /// <param name="userInfo">Assigned user</param>        
        /// <param name="reportId">Report identifier</param>
        public RunReportActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, int reportId)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, reportId)
        {
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="broadcast">Broadcast it?</param>
        /// <param name="broadcastId">RequestId for the broadcast (same requestId for all broadcast activity requests)</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="reportId">Report identifier</param>
        public RunReportActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, int reportId)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The report id travels as its decimal string, since the string data factory holds
            // string payloads only; consumers must parse it back, for example 17 becomes "17".
            Data = reportId.ToString();
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.RunReportActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.runreportinfo";
            }
        }
    }

    /// <summary>
    /// StartProgram request information
    /// </summary>
    [Serializable]
    public class StartProgramActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public StartProgramActivityRequestInfo()
        {
            // This type holds a string-list payload rather than a single string, so the default
            // constructor must set the list factory itself. Otherwise a deserialized instance
            // would lack the factory that matches its Data.
            DataFactory = ActivityRequestDataStringListFactory.Instance;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.StartProgramActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>        
        /// <param name="userInfo">Assigned user</param>        
        /// <param name="program">Program to start</param>
        /// <param name="arguments">Arguments</param>
        /// <param name="wait">Wait or not for waitForExit</param>
        public StartProgramActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string program, string arguments, bool wait)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, program, arguments, wait)
        {
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="broadcast">Broadcast it?</param>
        /// <param name="broadcastId">RequestId for the broadcast (same requestId for all broadcast activity requests)</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="program">Program to start</param>
        /// <param name="arguments">Arguments</param>
        /// <param name="wait">Wait or not for waitForExit</param>
        public StartProgramActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string program, string arguments, bool wait)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringListFactory.Instance)
        {
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.StartProgramActivityRequestInvoker, IxvoTor";

            // The list order is positional: index 0 is the wait flag as "True" or "False", index 1
            // the program, index 2 the arguments. Readers depend on this order, so reordering
            // breaks them.
            StringListActivityRequestData data = new StringListActivityRequestData();
            data.List.Add(wait ? bool.TrueString : bool.FalseString);
            data.List.Add(program);
            data.List.Add(arguments);
            // This payload is marked not mandatory; the effect of that flag is decided by the list
            // data type and its consumers.
            data.Mandatory = false;
            Data = data;
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.startprogramactivity";
            }
        }
    }

    /// <summary>
    /// TaskActivityWaitRequestInfo information
    /// </summary>
    [Serializable]
    public class TaskActivityWaitRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public TaskActivityWaitRequestInfo()
        {
            // The wait request maps to an invoker that does nothing, so it shows no user
            // interaction of its own.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DoNothingActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="userInfo">Assigned user</param>
        public TaskActivityWaitRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo)
        {
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="broadcast">Broadcast it?</param>
        /// <param name="broadcastId">RequestId for the broadcast (same requestId for all broadcast activity requests)</param>
        /// <param name="userInfo">Assigned user</param>
        public TaskActivityWaitRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The payload is an empty string rather than null, which keeps Data a string for the
            // string factory.
            Data = string.Empty;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.DoNothingActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.taskactivitywaitinfo";
            }
        }
    }

    /// <summary>
    /// YesNo request information
    /// </summary>
    [Serializable]
    public class YesNoActivityRequestInfo : AActivityRequestInfo
    {
        /// <summary>
        /// ctor
        /// </summary>
        public YesNoActivityRequestInfo()
        {
            // A yes/no request is served by the yes/no/cancel message box invoker; the default and
            // full constructors must name the same type.
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.YesNoCancelMessageBoxActivityRequestInvoker, IxvoTor";
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="question">Question</param>
        public YesNoActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, IUserInfo userInfo, string question)
            : this(requestId, name, instanceId, sourceObject, AActivityV2.NO_BROADCAST, AActivityV2.NO_BROADCAST_ID, userInfo, question)
        {
        }

        /// <summary>
        /// ctor with mandatory information
        /// </summary>
        /// <param name="requestId">RequestId</param>
        /// <param name="name">Request name</param>
        /// <param name="instanceId">Workflow instance identifier</param>
        /// <param name="sourceObject">Work data</param>
        /// <param name="broadcast">Broadcast it?</param>
        /// <param name="broadcastId">RequestId for the broadcast (same requestId for all broadcast activity requests)</param>
        /// <param name="userInfo">Assigned user</param>
        /// <param name="question">Question</param>
        public YesNoActivityRequestInfo(int requestId, string name, Guid instanceId, IDDInfoDescriptor sourceObject, bool broadcast, int broadcastId, IUserInfo userInfo, string question)
            : base(requestId, name, instanceId, sourceObject, broadcast, broadcastId, userInfo, ActivityRequestDataStringFactory.Instance)
        {
            // The question text is the payload shown by the message box invoker.
            Data = question;
            activityRequestInvokerClassname = "CMS.Business.Workflow.Requests.YesNoCancelMessageBoxActivityRequestInvoker, IxvoTor";
            
        }

        /// <summary>
        /// ModelId
        /// </summary>
        public override string ModelId
        {
            get
            {
                return "oe.yesnoreqinfo";
            }
        }
    }
}
