namespace LANBEREX.Infrastructure.Domain.Constants
{
    /// <summary>
    /// Represents neame of contexts for EvlaLin Application.
    /// </summary>
    public class DataContextNames
    {
        /// <summary>
        /// Represents connection string which is stored in application configuration settings.
        /// </summary>
        public const string EvlaLinDataContext = "LANBEREX.WebService.DataAccess.Properties.Settings.DataConnection";
    }
}
