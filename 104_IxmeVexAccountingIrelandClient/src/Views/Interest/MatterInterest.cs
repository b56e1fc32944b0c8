/*
 * Holds one matter's interest calculation: the matter and its accounting division, the ledger and
 * work item entries involved, the calculated interest lines, the total amount and the period
 * covered. Everything except MatterNumber is set once in the constructor and is read-only
 * afterwards. The presenter reads MatterID and InterestAmount when searching, and the amount,
 * division, calculation lines and period when posting.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using IxmeVex.Accounting.Ireland.Interface;
using System;
using System.Collections.Generic;
using System.Linq;

namespace IxmeVex.Accounting.Ireland.Client.Views.Interest
{
    public class MatterInterest
    {
        long matterID;
        FormattedAccountingDivision division;
        List<InterestCalculated> interestCalculated;
        List<LedgerEntry> interestPaidLedgerEntries;
        List<WorkItemEntry> negativeWorkitemEntries;
        List<LedgerEntry> ledgerEntries;
        decimal? interestAmount;
        string matterNumber;
        DateTime from;
        DateTime to;

        /// <summary>
        /// Leaves every field at its default: MatterID 0, all lists and InterestAmount null, and
        /// both dates DateTime.MinValue.
        /// </summary>
        public MatterInterest() { 
        }

        public MatterInterest(
            long matterID,
            FormattedAccountingDivision division,
            List<LedgerEntry> ledgerEntries,
            List<InterestCalculated> interestCalculated,
            decimal? interestAmount,
            List<LedgerEntry> interestPaidLedgerEntries,
            List<WorkItemEntry> negativeWorkitemEntries,
            DateTime from,
            DateTime to)
        {
            // The lists are stored as the references passed in, so later changes made by the
            // caller show through these properties.
            this.matterID = matterID;
            this.division = division;
            this.ledgerEntries = ledgerEntries;
            this.interestCalculated = interestCalculated;
            this.interestAmount = interestAmount;
            this.interestPaidLedgerEntries = interestPaidLedgerEntries;
            this.negativeWorkitemEntries = negativeWorkitemEntries;
            this.from = from;
            this.to = to;
        }

        public long MatterID => matterID;

        public FormattedAccountingDivision Division => division;

        public List<InterestCalculated> InterestCalculated => interestCalculated;

        public List<LedgerEntry> InterestPaidLedgerEntries => interestPaidLedgerEntries;

        public List<WorkItemEntry> NegativeWorkitemEntries => negativeWorkitemEntries;

        public List<LedgerEntry> LedgerEntries => ledgerEntries;

        public decimal? InterestAmount => interestAmount;

        /// <summary>
        /// The only settable member; the constructor never sets it, so it stays null until
        /// assigned.
        /// </summary>
        public string MatterNumber { get => matterNumber; set => matterNumber = value; }

        public DateTime From => from;

        public DateTime To => to;
    }
}
