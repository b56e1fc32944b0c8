/*
 * String constants giving the root namespace URIs for service contracts and for data contracts.
 */
namespace LANBEREX.WebService.ServiceContracts.Constants
{
	public class NamespaceURIs
	{
        public const string ServiceRoot = "http://schema.vendor.example/app/services/";
        public const string DataContractRoot = "http://schema.vendor.example/app/datacontracts/";


    }
}
