using System;

namespace SelbeRa.SmartClient.Accounting.Interface
{
    /// <summary>
    /// Responsible for generating a string encoded file containing bank transactions. 
    /// </summary>
    public interface IBankTransactionFileExporter
    {
        /// <summary>
        /// The Id identifies the exporter independently of its display Name.
        /// </summary>
        Guid Id { get; }

        string Name { get; }

        string Description { get; }

        string Template { get; }

        string DefaultExtension { get; }

        /// <summary>
        /// The whole file is returned as a single string. Saving it with DefaultExtension is left
        /// to the caller.
        /// </summary>
        string GetExportData(BankExportArgs args);
    }
}
