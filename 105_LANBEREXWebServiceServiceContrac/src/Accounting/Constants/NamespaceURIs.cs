namespace LANBEREX.WebService.ServiceContracts.Accounting.Constants
{
    /// <summary>
    /// URIs namespaces for services and datatypes
    /// </summary>
    public class NamespaceURIs : LANBEREX.WebService.ServiceContracts.Constants.NamespaceURIs
    {
        #region Services

        /// <summary>
        /// Accounting service URI
        /// </summary>
        public const string AccountingService = @"http://schema.example/practicesuite/services/accounting-service";

        #endregion
    }
}
