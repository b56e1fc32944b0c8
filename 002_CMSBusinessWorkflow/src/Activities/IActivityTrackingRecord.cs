using System.Workflow.ComponentModel;
using System;

namespace CMS.Business.Workflow.Activities
{
    /// <summary>
    /// An interface for a workflow activity tracking record.
    /// </summary>
    public interface IActivityTrackingRecord 
    {
        /// <summary>
        /// Gets the instance id of the activity.
        /// </summary>
        /// <value>The instance id of the activity.</value>
        Guid InstanceId { get; }

        /// <summary>
        /// Gets the name of the activity.
        /// </summary>
        /// <value>The name of the activity.</value>
        string ActivityName { get; }

        /// <summary>
        /// Runtime type of the tracked activity.
        /// </summary>
        Type ActivityType {get; }

        /// <summary>
        /// Gets the execution status of the activity.
        /// </summary>
        /// <value>The execution status of the activity.</value>
        ActivityExecutionStatus ExecutionStatus { get; }
        
        /// <summary>
        /// Sequence number that orders tracking events within an instance.
        /// </summary>
        int EventOrder { get; }

        /// <summary>
        /// Gets the date for the changed activity execution status.
        /// </summary>
        /// <value>The event date.</value>
        DateTime EventDate { get; }

        /// <summary>
        /// Gets or sets the user id for the user responsible.
        /// </summary>
        /// <value>The user id.</value>
        int UserId { get; set; }

        /// <summary>
        /// Gets or sets the action taken by the user.
        /// </summary>
        /// <value>An action.</value>
        string Action { get; set; }

        /// <summary>
        /// Display name shown for the activity.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Marks records that come from user actions rather than from the runtime.
        /// </summary>
        bool UserRecord { get; set; }
    }
    
}
