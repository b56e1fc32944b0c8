namespace LANBEREX.Infrastructure.Interface.Constants
{
    /// <summary>
    /// Constants that represent the declared entity types in storage.
    /// These are matched by name in configuration.
    /// </summary>
    public class StorageEntityTypes
    {
        public const string Client = "Client";
        public const string Matter = "Matter";
        public const string Supplier = "Supplier";
        public const string Invoice = "Invoice";
        public const string ChequeRequisition = "ChequeRequisition";
        public const string EmployeeSignature = "EmployeeSignature";
        public const string SafeCustodyDocument = "SafeCustodyDocument";
        public const string BankReconciliation = "BankReconciliation";
        public const string Lodgement = "Lodgement";
        public const string Payment = "Payment";
        public const string Receipt = "Receipt";
        public const string Transaction = "Transaction";
    }
}
