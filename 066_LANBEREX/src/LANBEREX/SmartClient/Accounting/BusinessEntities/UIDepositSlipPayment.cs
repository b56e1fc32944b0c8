/*
 * Extends a formatted payment with the ledger entries it pays into. It exposes those entries as a
 * bindable list and as comma-separated matter numbers and client names.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class UIDepositSlipPayment : FormattedPayment
    {
        private IList<LedgerEntryData> formattedLedgerEntries;

        public UIDepositSlipPayment(Payment inner,
                                    IList<LedgerEntryData> fle)
            : base(inner)
        {
            formattedLedgerEntries = fle;
        }

        /// <summary>
        /// Each read builds a new BindingList from a copy of the entries, so adding to or removing
        /// from the returned list does not change the stored entries. Assigning stores the given
        /// list as it is.
        /// </summary>
        public BindingList<LedgerEntryData> LedgerEntries
        {
            get
            {
                return new BindingList<LedgerEntryData>(formattedLedgerEntries.ToList());
            }
            set
            {
                formattedLedgerEntries = value;
            }
        }

        public string MatterNumbers
        {
            // Gives one value per entry in entry order, with duplicates kept, so two entries on
            // the same matter repeat its number.
            get { return string.Join(", ", formattedLedgerEntries.Select(fle => fle.MatterNumber).ToArray()); }
        }

        public string ClientName
        {
            get { return string.Join(", ", formattedLedgerEntries.Select(fle => fle.ClientName).ToArray()); }
        }
    }
}
