/*
 * Keeps one shared helper that resolves the workflow and activity sessions once, loads workflow
 * markup (XOML) files into activity trees, and collects the distinct user role and user id pairs
 * assigned to activities. GetWorkflowRoles loads the root with GetRootActivity, then
 * _GetWorkflowRoles walks the tree depth-first and merges each child's results through
 * ContainsRole, so a role/id pair appears once. A list of file names already seen is passed by
 * reference through the walk, so each sub-workflow file is loaded at most once per call.
 * Sub-workflows are followed only when the recursive flag is true, and the public entry passes
 * false.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using CMS.Business.Util;
using CMS.Business.Doc;
using CMS.Business.Client;
using CMS.Business.Workflow.Activities;
using CMS.Business.Case;

using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Serialization;

using CMS.Ui.Workflow.Activities;


namespace CMS.Business.Workflow
{
    public class WorkflowUtil
    {
        /// <summary>
        /// Created eagerly by the static initializer, so Initialize and both session lookups run
        /// the first time the class is used.
        /// </summary>
        private static WorkflowUtil instance = new WorkflowUtil();
        public static WorkflowUtil Instance
        {
            get
            {
                return instance;
            }
        }

        private WorkflowFeatureSession session = null;
        private ActivityMgmtSession activitySession = null;
        private bool isSupported = false;

        private WorkflowUtil()
        {
            Initialize();
        }

        public WorkflowFeatureSession Session
        {
            get { return session; }
        }

        public ActivityMgmtSession ActivitySession
        {
            get { return activitySession; }
        }


        public bool IsSupported
        {
            get { return isSupported; }
        }

        private void Initialize()
        {
            // The as casts give null when the resolved object is not of the requested type, so
            // Session and ActivitySession can be null even though isSupported is then set to true.
            session = SessionResolver.Resolve(typeof(WorkflowFeatureSession), "WorkflowFeatureSession") as WorkflowFeatureSession;
            activitySession = SessionResolver.Resolve(typeof(ActivityMgmtSession), "ActivityMgmtSession") as ActivityMgmtSession;

            isSupported = true;
        }

        /// <summary>
        /// Returns null in three cases: the file does not exist (not logged), the markup does not
        /// deserialize to a RootWorkflowActivity (logged by file name), or any exception while
        /// reading (logged).
        /// </summary>
        public Activity GetRootActivity(string xomlFilename)
        {
            if (!File.Exists(xomlFilename))
            {
                return null;
            }

            try
            {
                WorkflowMarkupSerializer serializer = new WorkflowMarkupSerializer();
                // With XmlResolver set to null, external resources referenced by the markup are
                // not fetched while parsing.
                XmlReader reader = new XmlTextReader(xomlFilename) { XmlResolver = null };
                RootWorkflowActivity activity = serializer.Deserialize(reader) as RootWorkflowActivity;
                reader.Close();

                if (activity == null)
                {
                    CMSLogger.Logger.Error(string.Format("Failed to deserialize {0}.", Path.GetFileName(xomlFilename)));
                    return null;
                }

                return activity;
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return null;
            }
        }

        #region Methods

        public List<WorkflowInstanceUser> GetWorkflowRoles(string xomlFilename)
        {
            try
            {
                Activity rootActivity = GetRootActivity(xomlFilename);
                if (rootActivity == null)
                {
                    // A missing or unreadable file yields an empty list rather than null, so
                    // callers can enumerate the result directly.
                    return new List<WorkflowInstanceUser>();
                }

                List<string> encountered = new List<string>();
                // Seeding the list with the top-level file means a sub-workflow that points back
                // to it is not loaded again.
                encountered.Add(xomlFilename);

                return _GetWorkflowRoles(rootActivity, ref encountered, false);
            }
            catch (Exception e)
            {
                CMSLogger.Logger.Error(e);
                return new List<WorkflowInstanceUser>();
            }
        }

        /// <summary>
        /// Returns the roles of this activity, of its sub-workflow when recursive is set, and of
        /// every descendant, keeping the first copy of each role/id pair. For example, two children
        /// that both yield (Manager, 7) add one entry.
        /// </summary>
        private List<WorkflowInstanceUser> _GetWorkflowRoles(Activity activity, ref List<string> encountered, bool recursive)
        {
            List<WorkflowInstanceUser> roles = new List<WorkflowInstanceUser>();


            // Only non-broadcast activities carrying IActivityInfoV2 contribute a role; all other
            // activities only pass the walk on to their children.
            if (activity is IActivityInfoV2 && (((IActivityInfoV2)activity).Broadcast == false))
            {
                try
                {
                    // Properties are looked up by name on the runtime type. If a lookup or cast
                    // throws, the empty catch skips this activity's own role, but its children are
                    // still walked below.
                    string userRole = (string)activity.GetValue(DependencyProperty.FromName("User", activity.GetType()));
                    string userId = (string)activity.GetValue(DependencyProperty.FromName("UserId", activity.GetType()));

                    // An activity with an empty or null role adds nothing of its own.
                    if (!string.IsNullOrEmpty(userRole))
                    {
                        if (!ContainsRole(roles, userRole, userId))
                        {
                            WorkflowInstanceUser instanceUser = new WorkflowInstanceUser();
                            instanceUser.UserRole = userRole;
                            instanceUser.UserId = userId;

                            roles.Add(instanceUser);
                        }
                    }

                    if (recursive)
                    {
                        string subworkflow = GetSubWorkflowFilename(activity as IActivityInfo);
                        if (!string.IsNullOrEmpty(subworkflow))
                        {
                            // Checking and recording the file before loading it stops cycles; in A
                            // to B to A, the second A is skipped.
                            if (!encountered.Contains(subworkflow))
                            {
                                encountered.Add(subworkflow);

                                Activity rootActivity = GetRootActivity(subworkflow);
                                if (rootActivity != null)
                                {
                                    List<WorkflowInstanceUser> children = _GetWorkflowRoles(rootActivity, ref encountered, recursive);
                                    foreach (WorkflowInstanceUser instanceUser in children)
                                    {
                                        if (!ContainsRole(roles, instanceUser.UserRole, instanceUser.UserId))
                                        {
                                            roles.Add(instanceUser);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            // Children are visited whether or not this activity contributed a role.
            CompositeActivity compositeActivity = activity as CompositeActivity;
            if (compositeActivity != null)
            {
                foreach (Activity child in compositeActivity.Activities)
                {
                    List<WorkflowInstanceUser> children = _GetWorkflowRoles(child, ref encountered, recursive);
                    foreach (WorkflowInstanceUser instanceUser in children)
                    {
                        if (!ContainsRole(roles, instanceUser.UserRole, instanceUser.UserId))
                        {
                            roles.Add(instanceUser);
                        }
                    }
                }
            }

            return roles;
        }


        #endregion

        #region Others for General Activities

        /// <summary>
        /// The three session properties forward to other shared sessions on every read and hold no
        /// state here.
        /// </summary>
        public IDataDrivenClientMgmtSession ClientSession
        {
            get
            {
                return ClientMgmtSession.Session;
            }
        }

        public IDataDrivenCaseMgmtSession CaseSession
        {
            get { return DDCaseMgmtSession.Session; }
        }

        public IDocumentMgmtSession ArchiveSession
        {
            get { return DocumentMgmtSessionSingleton.MasterSession; }
        }

        #endregion

        #region Utils

        /// <summary>
        /// Matches only when both role and id are equal, using case-sensitive string equality.
        /// </summary>
        private bool ContainsRole(List<WorkflowInstanceUser> roles, string userRole, string userId)
        {
            foreach (WorkflowInstanceUser instanceUser in roles)
            {
                if (instanceUser.UserRole.Equals(userRole) && instanceUser.UserId.Equals(userId))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gives an empty string when no sub-workflow is set and null when the archive file is
        /// absent; the caller's IsNullOrEmpty check treats both as no sub-workflow.
        /// </summary>
        private string GetSubWorkflowFilename(IActivityInfo activityInfo)
        {
            IDocumentInfo info = activityInfo.SubWorkflow;
            if (info == null)
            {
                return string.Empty;
            }

            // The path comes from the document's file system id, info id, id and version, so each
            // version maps to its own archived file.
            string filename = ServerDocumentHelper.GetArchiveLocation(info.FSID, info.InfoID, info.ID, info.Version);

            if (!FileSystemLayer.FileExists(filename))
            {
                // file does not found.
                CMSLogger.Logger.Error(string.Format("The XOML Template File '{0}' does not exists in location '{1}'",
                    info.Name, filename));
                return null;
            }

            return filename;
        }

        #endregion

    }
}
