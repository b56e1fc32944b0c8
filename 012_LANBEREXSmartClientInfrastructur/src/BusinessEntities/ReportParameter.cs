namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    /// <summary>
    /// Represents a report parameter.
    /// </summary>
    public class ReportParameter
    {
        /// <summary>
        /// Has no members. A constructor with no arguments is the only way to create one.
        /// </summary>
        public ReportParameter()
        {
        }
    }
}
