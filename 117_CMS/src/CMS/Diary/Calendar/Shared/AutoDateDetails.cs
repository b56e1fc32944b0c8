/*
 * Serializable record of nine values filled by one constructor: an id, a model name and attribute
 * name, lists of user ids and roles, and two number-and-type pairs for follow-up and task-before;
 * every property stays publicly settable afterwards.
 */
using CMS.Business.Util;
using System;
using System.Collections.Generic;

namespace CMS.Diary.Calendar.Shared
{
    [Serializable]
    public class AutoDateDetails
    {
        public long ID
        {
            get;
            set;
        }

        public string ModelName
        {
            get;
            set;
        }

        public string AttributeName
        {
            get;
            set;
        }

        public List<int> UserIds
        {
            get;
            set;
        }

        public List<int> UserRoles
        {
            get;
            set;
        }

        /// <summary>
        /// FollowUp is kept apart from FollowUpType; the class neither checks nor combines the
        /// pair, and TaskBefore with TaskBeforeType works the same way.
        /// </summary>
        public int FollowUp
        {
            get;
            set;
        }

        public string FollowUpType
        {
            get;
            set;
        }

        public int TaskBefore
        {
            get;
            set;
        }

        public string TaskBeforeType
        {
            get;
            set;
        }

        public AutoDateDetails(long id, string modelName, string attributeName, List<int> userIds, List<int> userRoles, int followUp, string followUpType, int taskBefore, string taskBeforeType)
        {
            this.ID = id;
            this.ModelName = modelName;
            this.AttributeName = attributeName;
            this.UserIds = userIds;
            this.UserRoles = userRoles;
            this.FollowUp = followUp;
            this.FollowUpType = followUpType;
            this.TaskBefore = taskBefore;
            this.TaskBeforeType = taskBeforeType;
        }
    }
}
