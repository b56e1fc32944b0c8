namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    /// <summary>
    /// Holds data and indicates how to print a Ledger Transfer Transaction or between two Ledgers.
    /// </summary>
    public class PrintLedgerTransferTarget
    {
        /// <summary>
        /// This is the transaction whose ledger transfer is printed.
        /// </summary>
        public FormattedTransaction Transaction { get; set; }     // Must print this Specific Ledger Transfer Transaction.
        public bool HidePreview { get; set; }       //Show preview or not in document engine.
        public object ReportObject { get; set; }
    }
}
