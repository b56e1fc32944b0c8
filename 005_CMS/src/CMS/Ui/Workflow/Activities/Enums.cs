namespace CMS.Ui.Workflow.Activities
{
    using System.ComponentModel;

    public enum ActionType
    {
        [Description("Set")]
        Set,
        [Description("Clear")]
        Clear
    }

    /// <summary>
    /// The desired behaviour when the task is acted upon.
    /// </summary>
    public enum StatusBehaviour
    {
        /// <summary>
        /// Always change the task status to unhandled.
        /// </summary>
        ChangeToUnhandled,
        /// <summary>
        /// Do not change the task status to unhandled if it is handled.
        /// </summary>
        IgnoreIfHandled
    }

    /// <summary>
    /// Used to specify the scope of the Reassign, ReassignTask activity.
    /// </summary>
    public enum ReassignScope
    {
        /// <summary>
        /// Reassign the current task only.
        /// </summary>
        Current,
        /// <summary>
        /// Reassign all tasks for the user currently assigned to the current task.
        /// </summary>
        AllForUser,
        /// <summary>
        /// Reassign all tasks for the object behind the current task.
        /// </summary>
        AllForObject,
        /// <summary>
        /// Ask the user what scope should be used.
        /// </summary>
        Ask
    }

    /// <summary>
    /// Picks where a watch date is taken from; None means no source.
    /// </summary>
    public enum WatchDateScope
    {
        Object,
        Template,
        Activity,
        None
    }

    /// <summary>
    /// Used to specify the nature of the feedback giver.
    /// </summary>
    public enum FeedbackUserSource
    {
        /// <summary>
        /// Use the team specified in the Team property as the user.
        /// </summary>
        Team,
        /// <summary>
        /// Ask the user who should give feedback.
        /// </summary>
        Ask,
        /// <summary>
        /// Use a fixed user name specified in the UserName property.
        /// </summary>
        User
    }

    /// <summary>
    /// Controls whether foreach activities run again when a workflow step is reached more than
    /// once.
    /// </summary>
    public enum ForeachBehaviour
    {
        /// <summary>
        /// Always run foreaches.
        /// </summary>
        Always,
        /// <summary>
        /// Only run once per workflow.
        /// </summary>
        OncePerWorkflow,
        /// <summary>
        /// Do not run foreaches twice.
        /// </summary>
        OnceEver
    }
    
    /// <summary>
    /// Used to specify the timeline used by watch dates.
    /// </summary>
    public enum WatchDateTimeline
    {
        /// <summary>
        /// The watchDate will be checked before date defined by the user.
        /// </summary>
        Before,
        /// <summary>
        /// The watchDate will be checked after date defined by the user.
        /// </summary>
        After
    }
    
    /// <summary>
    /// This enum is used to identify whether a given activity should be run on the client or on the server
    /// </summary>
    public enum RunSite
    {
        /// <summary>
        /// Client side activity
        /// </summary>
        Client,
        /// <summary>
        /// Server side activity
        /// </summary>
        Server
    }

    /// <summary>
    /// This enum is used to identify the process the Deadline and Escalation time should follow to run hour dues
    /// </summary>
    public enum DeadlineBehaviour
    {
        /// <summary>
        /// Do not have any relation between deadline and escalation
        /// </summary>
        Independent,
        /// <summary>
        /// Stop escalation once the deadline was reached
        /// </summary>
        DeadlineReachedStopsEscalation,
        /// <summary>
        /// Stop deadline once escalation was reached
        /// </summary>
        EscalationReachedStopsDeadline,
        /// <summary>
        /// Stop the process that was not reached first when the first one arrives to the end
        /// </summary>
        FirstReachedStopsOther
    }
}
