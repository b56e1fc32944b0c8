namespace LANBEREX.SmartClient.Accounting.Constants
{
    public class ConfigurationNames : LANBEREX.SmartClient.Infrastructure.Interface.Constants.ConfigurationNames
    {
        public const string TrustReconciliation = "LANBEREX.SmartClient.Accounting.Constants#TrustReconciliation";

        public const string TaskTypeConfig = "config://SelbeRa/Accounting/TaskTypeConfig";
        
        public const string UserConfig = "config://SelbeRa/Accounting/UserConfig";
        
        public const string ApplyInterestConfig = "config://SelbeRa/Accounting/ApplyInterestConfig";
        public const string PrintInvoiceStatement = "config://SelbeRa/Accounting/PrintInvoiceStatement";

    }
}
