/*
 * Holds the session name string for data-driven entity management.
 */
namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Class DataDrivenEntityConstants Summary.
    /// </summary>
    public class DataDrivenEntityConstants
    {
        public static readonly string SESSIONNAME = "DataDrivenEntityMgmtSession";        

        public DataDrivenEntityConstants() {}
    }
}
