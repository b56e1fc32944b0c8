namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// The context name for settings that apply everywhere.
    /// </summary>
    public class ContextNames
    {
        /// <summary>
        /// Applies the context the to global configuration
        /// </summary>
        public const string Global = "Global";
    }
}
