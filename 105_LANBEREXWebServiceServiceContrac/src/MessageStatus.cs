namespace LANBEREX.WebService.ServiceContracts {
    /// <summary>
    /// An enum that indicates message status.
    /// </summary>
    public enum MessageStatus {
        /// <summary>
        /// The message has not been sent yet.
        /// </summary>
        Queued,

        /// <summary>
        /// The message is being sent.
        /// </summary>
        Processing,

        /// <summary>
        /// The message has been sent.
        /// </summary>
        Sent,

        /// <summary>
        /// The message could not be sent, but a later attempt might work.
        /// </summary>
        FailedRetrying,

        /// <summary>
        /// The send operation has been aborted due to errors.
        /// </summary>
        Failed,

        /// <summary>
        /// Another version's name of a message that has been sent.
        /// </summary>
        Success = Sent
    }

}
