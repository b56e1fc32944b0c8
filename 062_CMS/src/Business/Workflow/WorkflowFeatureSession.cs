/*
 * Exposes the workflow feature as a management session component: it starts and stops the shared
 * workflow engine and instance data manager singletons, and passes workflow calls through to them.
 * In startup phase 2 the engine is started and its runtime is handed to the data manager, so most
 * other calls rely on that order having run. Many methods first check whether workflow is
 * supported on the OS and return null, false or an empty list if not. Data-manager results come
 * back as instance data and are converted to instance infos through ToInfos. Most failures are
 * logged and rethrown as a CMSException carrying only a fixed message, while the role, broadcast
 * and validation calls instead return an empty list or false.
 */
using System;
using System.IO;
using System.Collections.Generic;

using CMS.Business;
using CMS.Data;
using CMS.Data.Workflow;
using CMS.Business.Util;
using CMS.Business.Process;
using CMS.Business.Exceptions;
using CMS.Business.Client;

using CMS.Business.Reminder;
using CMS.Business.DataDriven;
using CMS.Business.Case;
using CMS.Business.User;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;
using CMS.Data.Reminder;
using System.Diagnostics;
using System.Workflow.ComponentModel.Compiler;
using CMS.Business.Doc;
using System.Workflow.Runtime.Tracking;

namespace CMS.Business.Workflow
{
    /// <summary>
    /// Session component whose startup and shutdown overrides are lifecycle hooks; every other
    /// public member is a thin entry point onto the workflow engine, the instance data manager or
    /// the persistence singletons.
    /// </summary>
    public class WorkflowFeatureSession : AMgmtSession, IComponent
    {
        public const string TEMPLATES_LIBRARY = "WorkflowTemplates";

        public WorkflowFeatureSession()
        {
        }

        /// <summary>
        /// Fixed component name, independent of any instance state.
        /// </summary>
        public override String Name
        {
            get
            {
                return "WorkflowFeatureSession";
            }
        }

        /// <summary>
        /// Nothing is prepared in phase 1; it only reports success so that all workflow setup
        /// happens in phase 2.
        /// </summary>
        public override bool ComponentStartupPhase1()
        {
            return true;
        }

        public override bool ComponentStartupPhase2()
        {
            // The engine is started first so that the Runtime handed to the data manager on the
            // next line is the one the engine is running with.
            WorkflowEngine.Instance.Start();

            WorkflowInstanceDataManager.Instance.Runtime = WorkflowEngine.Instance.Runtime;
            WorkflowInstancePersistence wip = WorkflowInstancePersistence.Instance;

            return true;
        }

        /// <summary>
        /// Teardown runs in the reverse order of startup: the data manager, which was given the
        /// engine's runtime, is shut down before the engine itself.
        /// </summary>
        public override bool ComponentShutdown()
        {
            WorkflowInstanceDataManager.Instance.Shutdown();
            WorkflowEngine.Instance.Shutdown();
            return true;
        }

        /// <summary>
        /// Reports feature health as the OS support flag; an exception while reading it is logged
        /// and reported as false instead of propagating.
        /// </summary>
        public override bool Ping()
        {
            try
            {
                return WorkflowUtil.Instance.IsSupported;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }
        
        /// <summary>
        /// Compiles an uploaded workflow file, found by the transfer context's UniqueName, and
        /// returns whether it compiled. It returns false without compiling when the file is absent.
        /// Any exception is logged and also yields false, so a caller cannot tell a crash from a
        /// compile failure except through the errors list.
        /// </summary>
        public bool ValidateWorkflow(Doc.Transfer.IFileTransferContext ftContext, ref List<string> errors)
        {
            try
            {
                if (!Doc.FileSystemLayer.FileExists(ftContext.UniqueName))
                {
                    return false;
                }

                // errors is passed by ref so the engine can add to or replace the caller's list
                // with compiler messages.
                bool results = WorkflowEngine.Instance.Compile(
                    ftContext.UniqueName, ref errors);

                // The uploaded file is removed after compiling whether compilation succeeded or
                // not, so a file can be validated only once.
                Doc.FileSystemLayer.TryDeleteIfExists(ftContext.UniqueName);

                return results;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Starts a new workflow for a source object through the engine and returns its info. It
        /// returns null both when the OS lacks support and when the engine gives back no instance
        /// data. Any other exception is logged and rethrown as a CMSException without the original
        /// as inner exception.
        /// </summary>
        public WorkflowInstanceInfo InstantiateWorkflow(
            IDDInfoDescriptor sourceObject,
            IUserInfo instanceOwner,
            List<WorkflowInstanceUser> users,
            IDocumentInfo documentInfo,
            List<string> startAt)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return null;
                }

                // startAt is passed through unchanged; how it selects starting points is decided
                // inside the engine.
                WorkflowInstanceData wid = WorkflowEngine.Instance.Start(sourceObject, instanceOwner, users, documentInfo, startAt);

                if (wid == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to start this workflow at this time [{0}].", documentInfo.Name));
                    return null;
                }

                CMSLogger.Logger.Debug(string.Format("Workflow {0} has been started.", documentInfo.Name));
                return wid.Info;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to InstantiateWorkflow.");
            }
        }

        /// <summary>
        /// Replaces the owner and the complete user list of a stored instance and persists it. It
        /// returns null when the id is unknown or when SaveInstance reports failure, otherwise the
        /// info of the updated data.
        /// </summary>
        public WorkflowInstanceInfo UpdateWorkflowInstance(
            Guid instanceId,
            IUserInfo instanceOwner,
            List<WorkflowInstanceUser> users)
        {
            try
            {
                WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(instanceId);

                if (wid == null)
                {
                    return null;
                }

                // Both values are overwritten, not merged: passing an empty users list leaves the
                // instance with no users.
                wid.InstanceOwner = instanceOwner;
                wid.Users = users;

                if (!WorkflowInstanceDataManager.Instance.SaveInstance(wid))
                {
                    return null;
                }

                return wid.Info;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to UpdateWorkflowInstance.");
            }
        }

        /// <summary>
        /// Stops the running instance by id and returns the engine's result; a null wiInfo fails
        /// inside the try and surfaces as a CMSException.
        /// </summary>
        public bool TerminateWorkflow(WorkflowInstanceInfo wiInfo)
        {
            try
            {
                return WorkflowEngine.Instance.Stop(wiInfo.InstanceId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to TerminateWorkflow.");
            }
        }

        /// <summary>
        /// Delegates straight to the data manager with no support check; failures are logged and
        /// rethrown with a generic message.
        /// </summary>
        public List<WorkflowInstanceUser> GetInstanceUsers(Guid instanceId)
        {
            try
            {
                return WorkflowInstanceDataManager.Instance.GetUsers(instanceId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstanceUsers.");
            }
        }

        /// <summary>
        /// Looks up the user assigned to one role and user id pair on an instance; the same pair is
        /// what SetBroadcastUser writes through SetUser for team members.
        /// </summary>
        public IUserInfo GetInstanceUser(Guid instanceId, string userRole, string userId)
        {
            try
            {
                return WorkflowInstanceDataManager.Instance.GetUser(instanceId, userRole, userId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstanceUser.");
            }
        }

        /// <summary>
        /// Reads the roles declared in a workflow template document by resolving its archived file
        /// for the given version. A missing file or any exception gives an empty list rather than
        /// an error, so callers always receive a list.
        /// </summary>
        public List<WorkflowInstanceUser> GetInstanceRoles(IDocumentInfo documentInfo)
        {
            try
            {
                string xomlLocation = ServerDocumentHelper.GetArchiveLocation(
                    documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version);

                if (!Doc.FileSystemLayer.FileExists(xomlLocation))
                {
                    CMSLogger.Logger.Error(string.Format(
                       "The XOML Template File '{0}' does not exists in location '{1}'",
                       documentInfo.Name, xomlLocation));

                    return new List<WorkflowInstanceUser>();
                }

                return WorkflowUtil.Instance.GetWorkflowRoles(xomlLocation);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<WorkflowInstanceUser>();
            }
        }

        /// <summary>
        /// Reads roles for a running instance from the template version recorded on it. XomlId of
        /// -1 means the instance has no template, and an empty list is returned straight away.
        /// </summary>
        public List<WorkflowInstanceUser> GetInstanceRoles(WorkflowInstanceInfo wiInfo)
        {
            try
            {
                if (wiInfo.XomlId == -1)
                {
                    return new List<WorkflowInstanceUser>();
                }

                List<IDocumentVersionInfo> documents =
                    DocumentMgmtSessionSingleton.MasterSession.GetDocumentVersions(wiInfo.XomlId);
                IDocumentVersionInfo documentInfo = null;
                // The first version whose number equals the instance's wins; e.g. versions 1, 2
                // and 3 with wiInfo.Version 2 select the entry for version 2.
                foreach (IDocumentVersionInfo info in documents)
                {
                    if (info.Version == wiInfo.Version)
                    {
                        documentInfo = info;
                        break;
                    }
                }

                // For some reason the xoml file has been deleted.
                // We still should see things to allow the user to delete this bad instance.
                if (documentInfo == null)
                {
                    return new List<WorkflowInstanceUser>();
                }

                string xomlLocation = ServerDocumentHelper.GetArchiveLocation(
                     documentInfo.FSID, documentInfo.InfoID, documentInfo.ID, documentInfo.Version);

                // Unlike the document overload, an empty or null location is also rejected here
                // before the file check.
                if (string.IsNullOrEmpty(xomlLocation) || !Doc.FileSystemLayer.FileExists(xomlLocation))
                {
                    CMSLogger.Logger.Error(string.Format(
                       "The XOML Template File '{0}' does not exists in location '{1}'",
                       documentInfo.Name, xomlLocation));

                    return new List<WorkflowInstanceUser>();
                }

                return WorkflowUtil.Instance.GetWorkflowRoles(xomlLocation);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<WorkflowInstanceUser>();
            }
        }

        /// <summary>
        /// Returns null both when the feature is unsupported and when no instance has this id, so
        /// null alone does not say which case occurred.
        /// </summary>
        public WorkflowInstanceInfo GetInstance(Guid instanceId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return null;
                }

                WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(instanceId);
                if (wid == null)
                {
                    return null;
                }

                return wid.Info;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstance.");
            }
        }

        /// <summary>
        /// Returns the infos of instances attached to one source object id, using the plain query
        /// without documents.
        /// </summary>
        public List<WorkflowInstanceInfo> GetInstances(int sourceObjectId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<WorkflowInstanceInfo>();
                }
                // Elapsed time is the tick difference of two DateTime.Now readings; e.g. 2,500,000
                // ticks is logged as 00:00:00.2500000 in front of the message.
                DateTime start =  DateTime.Now;
                List<WorkflowInstanceInfo> wis = ToInfos(WorkflowInstanceDataManager.Instance.GetInstances(sourceObjectId));
                CMSLogger.Logger.Debug( (new TimeSpan(DateTime.Now.Ticks - start.Ticks)).ToString() +  string.Format(" for getting Workflow Instances (FindByInfoId) for Info ID {0}", sourceObjectId));
                return wis;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstances.");
            }
        }

        public List<WorkflowInstanceInfo> GetInstances(IUserInfo userInfo)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<WorkflowInstanceInfo>();
                }

                return ToInfos(WorkflowInstanceDataManager.Instance.GetInstances(userInfo));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstances.");
            }
        }

        /// <summary>
        /// Only the ID of the object is used; the int overload repeats the support check, and an
        /// error there is logged twice because this catch logs and wraps the inner CMSException
        /// again.
        /// </summary>
        public List<WorkflowInstanceInfo> GetInstances(IInfo sourceObject)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<WorkflowInstanceInfo>();
                }

                return GetInstances(sourceObject.ID);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstances.");
            }
        }

        /// <summary>
        /// Same shape as the int overload, but it goes through the with-docs query for the
        /// descriptor's id, and the elapsed time is logged at debug level.
        /// </summary>
        public List<WorkflowInstanceInfo> GetInstances(IDDInfoDescriptor sourceObject)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<WorkflowInstanceInfo>();
                }
                DateTime start =  DateTime.Now;
                List<WorkflowInstanceInfo> wi = GetInstancesForObjectWithDocs(sourceObject.ID);
                CMSLogger.Logger.Debug((new TimeSpan(DateTime.Now.Ticks - start.Ticks)).ToString() +  string.Format(" for getting Workflow Instances With Docs (FindByInfoIDWithDocs) for Info ID {0}", sourceObject.ID));
                return wi;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstances.");
            }
        }

        /// <summary>
        /// The with-docs variant of the id query; it repeats the support check so it holds even if
        /// called from elsewhere in the class.
        /// </summary>
        private List<WorkflowInstanceInfo> GetInstancesForObjectWithDocs(int infoId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<WorkflowInstanceInfo>();
                }

                return ToInfos(WorkflowInstanceDataManager.Instance.GetInstancesWithDocs(infoId));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetInstances.");
            }
        }

        /// <summary>
        /// Answers false when the feature is unsupported, which a caller cannot tell apart from an
        /// object with no instances.
        /// </summary>
        public bool HasInstances(int sourceObjectId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return false;
                }

                return WorkflowInstanceDataManager.Instance.HasInstances(sourceObjectId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to HasInstances.");
            }
        }


        /// <summary>
        /// Parent and child relations are decided entirely by the data manager; an unsupported OS
        /// gives false.
        /// </summary>
        public bool IsChildInstance(Guid parentInstanceId, Guid possibleChildInstanceId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return false;
                }

                return WorkflowInstanceDataManager.Instance.IsChildInstance(parentInstanceId, possibleChildInstanceId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to IsChildInstance.");
            }
        }

        public List<WorkflowInstanceInfo> GetChildInstances(Guid instanceId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<WorkflowInstanceInfo>();
                }

                return ToInfos(WorkflowInstanceDataManager.Instance.GetChildInstances(instanceId));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetChildInstances.");
            }
        }

        /// <summary>
        /// On an unsupported OS the request is left as it is and the call returns without error.
        /// </summary>
        public void CompleteRequest(IActivityRequestInfo requestInfo)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return;
                }

                WorkflowInstanceDataManager.Instance.CompleteRequest(requestInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to CompleteRequest.");
            }
        }

        public IActivityRequestInfo GetRequest(int requestId)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return null;
                }

                return WorkflowInstanceDataManager.Instance.GetRequest(requestId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetRequest.");
            }
        }

        /// <summary>
        /// Requests for one source object and user; an unsupported OS gives an empty list.
        /// </summary>
        public List<IActivityRequestInfo> GetRequests(IInfo sourceObject, IUserInfo userInfo)
        {
            try
            {
                if (!WorkflowUtil.Instance.IsSupported)
                {
                    CMSLogger.Logger.Warn("The Workflow Feature is currently not supported on this OS");
                    return new List<IActivityRequestInfo>();
                }

                return WorkflowInstanceDataManager.Instance.GetRequests(sourceObject, userInfo);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetRequests.");
            }
        }

        /// <summary>
        /// Unlike the filtered overload, this one skips the support check and returns whatever list
        /// the data manager gives for all requests.
        /// </summary>
        public List<IActivityRequestInfo> GetRequests()
        {
            try
            {
                return WorkflowInstanceDataManager.Instance.GetRequests();
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetRequests.");
            }
        }

        /// <summary>
        /// Claims a broadcast request for a user: the claimant is recorded on the instance's
        /// broadcast record and the sibling copies of that broadcast are removed with their
        /// reminders. It returns false when the instance is missing or closed, when another user
        /// already holds the broadcast, or on any exception.
        /// </summary>
        public bool SetBroadcastUser(int userId, IActivityRequestInfo requestInfo)
        {
            try
            {
                // Locking the session object makes concurrent claims through this session run one
                // at a time, so two users cannot both pass the ownership check for the same
                // broadcast.
                lock (this)
                {
                    WorkflowInstanceData data = WorkflowInstanceDataManager.Instance.GetInstance(requestInfo.WorkflowInstanceId);
                    if (data == null || data.State == WorkflowInstanceState.Closed)
                    {
                        return false;
                    }

                    List<IActivityRequestInfo> requests =
                        ActivityRequestPersistence.Instance.FindByInstanceId(requestInfo.WorkflowInstanceId);

                    // With a single request there is nothing to share: the result only says
                    // whether it is this request. E.g. only request 17 exists, so claiming 17
                    // gives true and any other id false, and nothing is saved or deleted.
                    if (requests.Count == 1)
                    {
                        return requests[0].ID == requestInfo.ID;
                    }

                    // When no broadcast record exists for this BroadcastId, no owner is recorded,
                    // but the sibling cleanup below still runs.
                    if (data.BroadcastUsers.ContainsKey(requestInfo.BroadcastId))
                    {
                        WorkflowInstanceBroadcastUser record = data.BroadcastUsers[requestInfo.BroadcastId];

                        // The empty user's ID marks an unclaimed record. A record already held by
                        // the same userId passes, so a repeated claim by that user succeeds and is
                        // stored again.
                        if (record.User.ID != UserInfo.EmptyUser.ID && record.User.ID != userId)
                        {
                            return false;
                        }

                        // The claimant is stored on the record and the instance is saved before
                        // any team-role assignment is made.
                        record.User = WorkflowInstanceDataManager.Instance.UserSession.GetUserByID(userId);
                        WorkflowInstanceDataManager.Instance.SaveInstance(data);

                        // For team members the claimant also becomes the instance user for the
                        // record's role and user id, so role-based user lookups return them.
                        if (record.TeamMember)
                        {
                            WorkflowInstanceDataManager.Instance.SetUser(requestInfo.WorkflowInstanceId,
                                record.UserRole, record.UserId, record.User);
                        }
                    }

                    // Deletes the other requests that share this BroadcastId and carry the
                    // Broadcast flag; the claimed request itself is kept because its ID is
                    // excluded.
                    foreach (IActivityRequestInfo deleteRequestInfo in requests)
                    {
                        if (deleteRequestInfo.BroadcastId == requestInfo.BroadcastId &&
                            deleteRequestInfo.ID != requestInfo.ID && deleteRequestInfo.Broadcast)
                        {
                            ActivityRequestPersistence.Instance.Delete(deleteRequestInfo);

                            ReminderInfo deleteReminderInfo = WorkflowInstanceDataManager.Instance.TaskSession.GetReminder(deleteRequestInfo);
                            if (deleteReminderInfo != null)
                            {
                                // Reminders of deleted requests are removed in the name of the
                                // claimed request's User, not the userId argument.
                                WorkflowInstanceDataManager.Instance.TaskSession.DeleteReminder(deleteReminderInfo, false, requestInfo.User);
                            }
                        }
                    }
                }

                return true;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return false;
            }
        }

        /// <summary>
        /// Returns the tracking records of one instance as the data manager reads them, with no
        /// support check.
        /// </summary>
        public List<IActivityTrackingRecord> GetTrackingRecords(Guid instanceId)
        {
            try
            {
                return WorkflowInstanceDataManager.Instance.GetTrackingRecords(instanceId);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetTrackingRecords.");
            }
        }

        public void SaveTrackingRecord(Guid instanceID, UserTrackingRecord record)
        {
            try
            {
                WorkflowInstanceDataManager.Instance.SaveTrackingRecord(instanceID, record);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to SaveTrackingRecords.");
            }
        }

        /// <summary>
        /// Wraps bulk-tool action data in a user tracking record and saves it like
        /// SaveTrackingRecord. Each such record gets EventOrder 1 and the IActivityInfoV2 interface
        /// type as its activity type, so bulk entries are not ordered among themselves.
        /// </summary>
        public void SaveBulkToolTrackingRecord(Guid instanceID, UserActionTrackData record)
        {
            try
            {
                UserTrackingRecord urecord = new UserTrackingRecord();
                urecord.UserData = record;
                urecord.EventOrder = 1;
                urecord.ActivityType = typeof(IActivityInfoV2);
                WorkflowInstanceDataManager.Instance.SaveTrackingRecord(instanceID, urecord);
                
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to SaveTrackingRecords.");
            }
        }

        /// <summary>
        /// Same lookup as GetInstance but without the support check; it returns null for an unknown
        /// id.
        /// </summary>
        public WorkflowInstanceInfo GetWorkflowInstance(Guid instanceId)
        {
            try
            {
                WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(instanceId);
                return (wid != null ? wid.Info : null);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetWorkflowInstance.");
            }
        }

        /// <summary>
        /// Instances started from one template document id, filtered through ToInfos.
        /// </summary>
        public List<WorkflowInstanceInfo> GetWorkflowInstances(int xomlId)
        {
            try
            {
                return ToInfos(WorkflowInstanceDataManager.Instance.GetInstancesForTemplate(xomlId));
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                throw new CMSException("WorkflowFeatureSession: Failed to GetWorkflowInstances.");
            }
        }

        /// <summary>
        /// Gathers instances by descriptor kind. A document gives only its own instances. A case
        /// gives its own instances and those of its documents. A client adds the same for the
        /// client and for each of its cases. Any other descriptor type yields an empty list. Errors
        /// are logged and whatever was gathered up to that point is returned.
        /// </summary>
        public List<WorkflowInstanceInfo> GetWorkflowInstances(IDDInfoDescriptor sourceObject)
        {
            List<WorkflowInstanceInfo> wfInstances = new List<WorkflowInstanceInfo>();

            try
            {
                if (sourceObject is IDocumentInfoDescriptor)
                {
                    // This branch replaces the list, while the others append to it.
                    wfInstances = GetInstances(sourceObject.ID);
                }
                else if (sourceObject is ICaseInfoDescriptor)
                {
                    wfInstances.AddRange(GetInstancesForInfo(sourceObject.ID));
                }
                else if (sourceObject is IClientInfoDescriptor)
                {
                    wfInstances.AddRange(GetInstancesForInfo(sourceObject.ID));

                    List<ICaseInfoDescriptor> cases =
                        DDCaseMgmtSession.Session.GetCaseDescriptorsByClientID(sourceObject.ID);

                    foreach (ICaseInfoDescriptor caseInfo in cases)
                    {
                        wfInstances.AddRange(GetInstancesForInfo(caseInfo.ID));
                    }
                }
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
            }

            return wfInstances;
        }

        /// <summary>
        /// Gathers the reminders of every request on an instance. An unknown id throws inside the
        /// try, so it is caught by this method's own catch, logged, and rethrown with the guid in
        /// the message.
        /// </summary>
        public List<ReminderInfo> GetReminders(Guid instanceId)
        {
            try
            {
                WorkflowInstanceData wid = WorkflowInstanceDataManager.Instance.GetInstance(instanceId);
                if (wid == null)
                {
                    throw new CMSException("Failed to lookup workflow instance");
                }

                List<ReminderInfo> reminders = new List<ReminderInfo>();

                foreach (IActivityRequestInfo ari in wid.Requests)
                {
                    reminders.AddRange(ReminderDataSession.Instance.FindByRequestId(ari.ID));
                }

                return reminders;
            }
            catch (Exception e)
            {
                string msg = "Failed to lookup work instance reminders for guid=" + instanceId.ToString();
                CMSLogger.Logger.Error(msg, e);
                throw new CMSException(msg);
            }
        }

        /// <summary>
        /// Maps instance data to infos in order. A null list gives an empty list, and entries that
        /// are null or have no Info are dropped; e.g. [a, null, b with no Info, c] becomes [a.Info,
        /// c.Info].
        /// </summary>
        private List<WorkflowInstanceInfo> ToInfos(List<WorkflowInstanceData> wids)
        {
            List<WorkflowInstanceInfo> retVal = new List<WorkflowInstanceInfo>();
            if (wids == null)
            {
                return retVal;
            }
            else
            {
                foreach (WorkflowInstanceData wid in wids)
                {
                    if ((wid == null) || (wid.Info == null))
                    {
                        continue;
                    }
                    retVal.Add(wid.Info);
                }

                return retVal;
            }
        }

        private List<WorkflowInstanceInfo> GetInstancesForTemplate(int xomlId)
        {
            return ToInfos(WorkflowInstanceDataManager.Instance.GetInstancesForTemplate(xomlId));
        }

        /// <summary>
        /// Collects instances attached directly to infoId plus those attached to each document of
        /// that object. The id is tried first as a case and then as a client; if neither matches,
        /// only the direct instances are returned.
        /// </summary>
        private List<WorkflowInstanceInfo> GetInstancesForInfo(int infoId)
        {
            List<WorkflowInstanceInfo> workflowInstances = new List<WorkflowInstanceInfo>();

            workflowInstances.AddRange(GetInstances(infoId));

            IDDInfoDescriptor infoDescriptor = null;
            // A case match wins, so the client lookup runs only when no case has this id.
            infoDescriptor = DDCaseMgmtSession.Session.GetCaseDescriptorById(infoId);

            if (infoDescriptor == null)
            {
                infoDescriptor = ClientMgmtSession.Session.GetClientDescriptor(infoId);
            }

            if (infoDescriptor == null)
            {
                return workflowInstances;
            }

            List<IDocumentInfo> documents = DocumentMgmtSessionSingleton.MasterSession.GetDocuments(infoDescriptor);
            foreach (IDocumentInfo info in documents)
            {
                workflowInstances.AddRange(GetInstances(info.ID));
            }

            return workflowInstances;
        }
    }
}
