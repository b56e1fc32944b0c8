/*
 * Holds the versioned path string for the Irish accounting service.
 */
namespace IxmeVex.Accounting.Ireland.Interface.Constants
{
    public class ServiceNames
    {
        public const string AccountingServiceIreland = "3.0.0/accounting/irish";
    }
}
