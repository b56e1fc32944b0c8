/*
 * Wraps a MatterLedgerSummary and exposes its fields as read-only properties for display and
 * binding. Every getter reads the wrapped object on each access, so nothing is cached here. The
 * two balance properties reach into the nested LedgerSummary rather than the summary itself.
 */
using System;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.SmartClient.Infrastructure.Interface;

namespace LANBEREX.SmartClient.Accounting.BusinessEntities
{
    public class FormattedMatterLedgerSummary : Decorator<MatterLedgerSummary>
    {
        public FormattedMatterLedgerSummary(MatterLedgerSummary inner) : base(inner) { }

        public string MatterNumber
        {
            get
            {
                return Inner.MatterNumber;
            }
        }

        public string MatterTitle
        {
            get
            {
                // The title is taken from the inner MatterDetails field, not from a field called
                // title.
                return Inner.MatterDetails;
            }
        }

        public string ResponsiblePerson
        {
            get
            {
                return Inner.ResponsiblePerson;
            }
        }

        public string ActingPerson
        {
            get
            {
                return Inner.ActingPerson;
            }
        }

        public string ClientName
        {
            get
            {
                return Inner.ClientName;
            }
        }

        public decimal LedgerBalance
        {
            get
            {
                // Inner.LedgerSummary must be non-null, or this getter and LastEntryDate throw
                // NullReferenceException.
                return Inner.LedgerSummary.Balance;
            }
        }
        
        public DateTime? LastEntryDate
        {
            get
            {
                return Inner.LedgerSummary.LastEntryDate;
            }
        }
    }
}
