/*
 * Presents a combined matter ledger to the client through the Decorator base: matter, date bounds
 * and ledger entries come straight from the wrapped object, and only the summary is wrapped again.
 */
using System;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using IxmeVex.Accounting.Ireland.Interface.DataTypes;

namespace IxmeVex.Accounting.Client.Ireland.Reports
{
    public class UICombinedMatterLedgerData : Decorator<CombinedMatterLedgerData>
    {
        public UICombinedMatterLedgerData(CombinedMatterLedgerData inner) : base(inner)
        {
        }

        public MatterReportAggregate Matter
        {
            get
            {
                return base.Inner.Matter;
            }
        }

        /// <summary>
        /// Returns null unchanged when the wrapped data has no lower date bound.
        /// </summary>
        public Nullable<DateTime> MinDate
        {
            get
            {
                return base.Inner.MinDate;
            }
        }

        public Nullable<DateTime> MaxDate
        {
            get
            {
                return base.Inner.MaxDate;
            }
        }

        public LedgerEntriesAggregate LedgerEntries
        {
            get
            {
                return base.Inner.LedgerEntries;
            }
        }

        public UIMatterAccountSummary Summary
        {
            get
            {
                // Builds a new wrapper on every read, so two reads give distinct objects over the
                // same inner summary.
                return (new UIMatterAccountSummary(base.Inner.Summary));
            }
        }
    }
}
