/*
 * Keeps saved settings for a matter ledger view's three ledgers (office, trust and supplier):
 * which entry types each one shows, whether it shows reversals, and two layout blobs. The
 * constructor sets the starting defaults, and data contract serialization stores and restores the
 * settings.
 */
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Interface.Configuration;
using System.Runtime.Serialization;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// Only members marked DataMember are serialized, and DataContractSerializer does not run the
    /// constructor when it reads an instance back, so the defaults below apply only to instances
    /// created in code.
    /// </summary>
    [DataContract]
    class MatterLedgerViewConfig : BaseConfig
    {
        public MatterLedgerViewConfig()
        {
            OfficeShowReversal = TrustShowReversal = SupplierShowReversal = false;
            // Every entry kind is shown at first: the five kinds of the view's own combined filter (31).
            var ledgerTypes = new[]
            {
                 LedgerEntryType.Invoicing,
                 LedgerEntryType.CreditFunds,
                 LedgerEntryType.Disbursement,
                 LedgerEntryType.General,
                 LedgerEntryType.CreditNote
            };

            // All three properties point to one array, so changing an element through one of them
            // changes it for the other two; assigning a new array to one property keeps them
            // apart.
            OfficeLedgerEntryType = TrustLedgerEntryType = SupplierLedgerEntryType = ledgerTypes;
        }

        [DataMember]
        public LedgerEntryType[] OfficeLedgerEntryType { get; set; }

        [DataMember]
        public bool OfficeShowReversal { get; set; }

        /// <summary>
        /// The layout arrays are never set here, so they stay null until a layout is assigned.
        /// </summary>
        [DataMember]
        public byte[] OfficeViewLayout { get; set; }
        [DataMember]
        public byte[] OfficeDisbursementViewLayout { get; set; }

        [DataMember]
        public LedgerEntryType[] TrustLedgerEntryType { get; set; }

        [DataMember]
        public bool TrustShowReversal { get; set; }

        [DataMember]
        public byte[] TrustViewLayout { get; set; }
        [DataMember]
        public byte[] TrustDisbursementViewLayout { get; set; }

        [DataMember]
        public LedgerEntryType[] SupplierLedgerEntryType { get; set; }

        [DataMember]
        public bool SupplierShowReversal { get; set; }

        [DataMember]
        public byte[] SupplierViewLayout { get; set; }
        [DataMember]
        public byte[] SupplierDisbursementViewLayout { get; set; }
    }
}
