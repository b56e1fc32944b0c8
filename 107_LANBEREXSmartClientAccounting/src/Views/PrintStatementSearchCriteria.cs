/*
 * Holds the statement-printing search filters as a data-contract object and turns them into the
 * two criteria objects the services take. GetServiceCriteria sends the keyword and client name to
 * a client search, and sends the matter, person, date, aging and flag filters to a statement
 * query. CopyFrom lets the base class copy its own state, then copies each property declared here
 * from another instance.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    [DataContract]
    public class PrintStatementSearchCriteria : SearchCriteria
    {
        [DataMember]
        public string ClientName { get; set; }

        [DataMember]
        public long? MatterID { get; set; }

        [DataMember]
        public long? DivisionID { get; set; }


        [DataMember]
        public bool IncludeAllOpenInvoices { get; set; }

        [DataMember]
        public bool ShowClosedInvoices { get; set; }

        [DataMember]
        public bool IncludeMatterSummaries { get; set; }

        [DataMember]
        public DateTime? InvoiceMinDate { get; set; }

        [DataMember]
        public DateTime? InvoiceMaxDate { get; set; }

        [DataMember]
        public long? ResponsiblePersonID { get; set; }

        [DataMember]
        public long? ActingPersonID { get; set; }

        [DataMember]
        public DateTime? LastStatementSentBefore { get; set; }

        [DataMember]
        public DateTime? DebtorsAsAt { get; set; }

        [DataMember]
        public IList<int> AgingPeriods { get; set; }

        [DataMember]
        public long? CreditControllerID { get; set; }

        [DataMember]
        public string StatementTemplateID { get; set; }

        public void GetServiceCriteria(out ClientSearchCriteria clientCriteria, out StatementCriteria accountingCriteria)
        {
            // An empty client name becomes null, so an empty text box acts the same as no name
            // filter. Keyword comes from the base class and is passed on as it is.
            clientCriteria = new ClientSearchCriteria {QuickSearchText = this.Keyword, ClientName = string.IsNullOrEmpty(this.ClientName) ? null : this.ClientName};
            // Nullable IDs and dates pass through unchanged, so a null leaves that filter off. The
            // invoice flags map to ShowClosed and IncludeAllOpen, and LastStatementSentBefore maps
            // to LastStatementIssuedBefore.
            accountingCriteria = new StatementCriteria
            {
                MatterID = this.MatterID,
                ResponsiblePersonID = this.ResponsiblePersonID,
                ActingPersonID = this.ActingPersonID,
                AgingPeriods = this.AgingPeriods,
                DebtorsAsAt = this.DebtorsAsAt,
                ShowClosed = this.ShowClosedInvoices,
                IncludeAllOpen = this.IncludeAllOpenInvoices,
                InvoiceMinDate = this.InvoiceMinDate,
                InvoiceMaxDate = this.InvoiceMaxDate,
                LastStatementIssuedBefore = this.LastStatementSentBefore,
                IncludeMatterSummaries = this.IncludeMatterSummaries,
                DivisionID = this.DivisionID,
                CreditControllerID = this.CreditControllerID
            };
        }

        public override void CopyFrom(SearchCriteria other)
        {
            base.CopyFrom(other);
            // The cast throws InvalidCastException when other is a different SearchCriteria type,
            // so only instances of this class can be copied in.
            var raw = (PrintStatementSearchCriteria)other;
            ClientName = raw.ClientName;
            MatterID = raw.MatterID;
            ActingPersonID = raw.ActingPersonID;
            ResponsiblePersonID = raw.ResponsiblePersonID;
            IncludeAllOpenInvoices = raw.IncludeAllOpenInvoices;
            ShowClosedInvoices = raw.ShowClosedInvoices;
            InvoiceMinDate = raw.InvoiceMinDate;
            InvoiceMaxDate = raw.InvoiceMaxDate;
            LastStatementSentBefore = raw.LastStatementSentBefore;
            IncludeMatterSummaries = raw.IncludeMatterSummaries;
            DivisionID = raw.DivisionID;
            // Only the list reference is copied, so both objects share one AgingPeriods list and a
            // change to it shows in both.
            AgingPeriods = raw.AgingPeriods;
            DebtorsAsAt = raw.DebtorsAsAt;
            StatementTemplateID = raw.StatementTemplateID;
            CreditControllerID = raw.CreditControllerID;
        }
    }
}
