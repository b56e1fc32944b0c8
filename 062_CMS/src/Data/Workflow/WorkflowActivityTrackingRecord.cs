/*
 * Holds one row of workflow tracking history as read back from storage. The instance, activity
 * name and type, execution status, order and date are fixed by the constructor. The user-related
 * fields are set afterwards, and only for rows that carry a user.
 * WorkflowTrackingPersistence.FindAll builds these records from table rows and sorts them by
 * EventOrder.
 */
using System;
using System.Workflow.ComponentModel;
using System.Workflow.Runtime.Tracking;
using System.Diagnostics;

using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Business.User;
using CMS.Business.Util;

namespace CMS.Data.Workflow
{
    [Serializable]
    public class WorkflowActivityTrackingRecord : IActivityTrackingRecord
    {
        private string displayName = string.Empty;

        /// <summary>
        /// May be null when the stored type name cannot be loaded by Type.GetType in FindAll.
        /// </summary>
        private Type activityType;
        private Guid instanceId = Guid.Empty;
        private string activityName = string.Empty;
        /// <summary>
        /// These defaults are overwritten, because the constructor sets all six fields from
        /// instanceId to eventDate.
        /// </summary>
        private ActivityExecutionStatus executionStatus = ActivityExecutionStatus.Executing;
        private int eventOrder = 0;
        private DateTime eventDate = DateTimeUtil.CurrentUtcTime;
        /// <summary>
        /// False unless a caller sets it. FindAll sets it when the stored user ID is not -1.
        /// </summary>
        private bool userRecord = false;
        private string action = string.Empty;
        /// <summary>
        /// -1 means no user, the same value persistence writes for plain activity rows.
        /// </summary>
        private int userId = -1;

        /// <summary>
        /// WorkflowActivityTrackingRecord constructor
        /// </summary>
        public WorkflowActivityTrackingRecord(Guid instanceId, string activityName, Type activityType, ActivityExecutionStatus executionStatus, int eventOrder, DateTime eventDate)
        {
            this.instanceId = instanceId;
            this.activityName = activityName;
            this.activityType = activityType;
            this.executionStatus = executionStatus;
            this.eventOrder = eventOrder;
            // When the record is read back, this is the UTC time the row was saved, because
            // persistence stores the clock at save time rather than a time taken from the tracking
            // event.
            this.eventDate = eventDate;
        }

        /// <summary>
        /// Workflow Instance Id
        /// </summary>
        public Guid InstanceId
        {
            get
            {
                return instanceId;
            }
        }

        /// <summary>
        /// Activity Name
        /// </summary>
        public string ActivityName
        {
            get
            {
                return activityName;
            }
        }

        /// <summary>
        /// Activity Type
        /// </summary>
        public Type ActivityType
        {
            get
            {
                return activityType;
            }
        }

        /// <summary>
        /// Activity Execution Status
        /// </summary>
        public ActivityExecutionStatus ExecutionStatus
        {
            get
            {
                return executionStatus;
            }
        }

        /// <summary>
        /// Activity Order
        /// </summary>
        public int EventOrder
        {
            // The ordering key: FindAll sorts records by this value in ascending order.
            get
            {
                return eventOrder;
            }
        }

        /// <summary>
        /// Activity Eevent Date
        /// </summary>
        public DateTime EventDate
        {
            get
            {
                return eventDate;
            }
        }

        /// <summary>
        /// Is User Record
        /// </summary>
        public bool UserRecord
        {
            get
            {
                return userRecord;
            }
            // Set by FindAll only for user rows. Otherwise it stays false.
            set
            {
                this.userRecord = value;
            }
        }

        /// <summary>
        /// User Id
        /// </summary>
        public int UserId
        {
            get
            {
                return userId;
            }
            set
            {
                this.userId = value;
            }
        }

        /// <summary>
        /// Action
        /// </summary>
        public string Action
        {
            get
            {
                return action;
            }
            set
            {
                this.action = value;
            }
        }

        /// <summary>
        /// Display Name
        /// </summary>
        public string DisplayName
        {
            get
            {
                return this.displayName;
            }
            set
            {
                this.displayName = value;
            }
        }
    }
}
