namespace IxmeVex.PerfectPortal.Jalravel.Interface
{
    /// <summary>
    /// Holds constant values for command names.
    /// </summary>
    public static class CommandNames
    {
        /// <summary>
        /// The ManagePerfectPortal command name.
        /// </summary>
        public const string ManagePerfectPortal = "IxmeVex.PerfectPortal.Interface.Constants.ManagePerfectPortal";
    }
}
