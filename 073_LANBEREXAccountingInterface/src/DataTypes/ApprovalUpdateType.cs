namespace LANBEREX.Accounting.Interface.DataTypes
{
    /// <summary>
    /// Indicates the type of update that has been made.
    /// </summary>
    public enum ApprovalUpdateType
    {
        /// <summary>
        /// The request has been approved.
        /// </summary>
        Approve,
        /// <summary>
        /// The request has been rejected.
        /// </summary>
        Reject,
        /// <summary>
        /// The request has been reassigned.
        /// </summary>
        Reassign,
        /// <summary>
        /// The request has been archived.
        /// </summary>
        Archive,
        /// <summary>
        /// Processing has been started/dispatched.
        /// </summary>
        StartJob,
        /// <summary>
        /// Processing is in progress and is asked to be canceled.
        /// </summary>
        CancelJob
    }
}
