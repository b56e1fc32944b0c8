/*
 * Adds two supplier property-name strings on top of the inherited base constants, each value
 * spelled the same as its constant name.
 */
namespace IxmeVex.Accounting.Ireland.Interface.Constants
{
    public class PropertyNames : LANBEREX.Accounting.Interface.Constants.PropertyNames
    {
        /// <summary>
        /// Because the class extends the base PropertyNames, callers can reach the base names and
        /// these additions through this one type.
        /// </summary>
        public const string SupplierBusinessType = "SupplierBusinessType"; 
        public const string SupplierCountyCode = "SupplierCountyCode";
    }
}
