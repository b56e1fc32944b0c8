namespace IxmeVex.Infrastructure.Licensing.Interface.Constants
{
    /// <summary>
    /// Licensing events should be categorised according to these constants.
    /// </summary>
    public class EventCategoryNames
    {
        /// <summary>
        /// Informative log event.
        /// </summary>
        public const string Info = "Info";

        /// <summary>
        /// Breach in the license agreement.
        /// </summary>
        public const string Breach = "Breach";

        /// <summary>
        /// Error in the infrastructure.
        /// </summary>
        public const string Error = "Error";

        /// <summary>
        /// Version log event.
        /// </summary>
        public const string Version = "Version";
    }
}
