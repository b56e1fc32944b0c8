namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Note that ServiceNames.SelbeRaService holds the same text.
    /// </summary>
    public class ApplicationName
    {
        /// <summary>
        /// Name of the EvlaLin application
        /// </summary>
        public const string Name = "SelbeRa";
    }
}
