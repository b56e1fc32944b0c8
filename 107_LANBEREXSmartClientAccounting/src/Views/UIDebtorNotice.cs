using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using LANBEREX.Accounting.Interface.DataTypes;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.DataTypes;

namespace LANBEREX.SmartClient.Accounting.Views
{
    /// <summary>
    /// A debtor notice as the debtor notice screen lists it and the batch distributes it: the overdue
    /// invoices of one group (an invoice, client, billing contact, matter, person or plan, as the
    /// notice is grouped), whom it goes to, and the statement built for it.
    /// </summary>
    public class UIDebtorNotice : Decorator<DebtorNotice>, IDistributableItem
    {
        private readonly Dictionary<string, object> _args = new Dictionary<string, object>();
        private readonly List<Exception> _exceptions = new List<Exception>();

        public UIDebtorNotice(DebtorNotice inner)
            : base(inner)
        {
        }

        /// <summary>The notice's invoices.</summary>
        public BindingList<FormattedInvoice> Invoices { get; set; }

        /// <summary>The notice's invoices with the plan stage each moves on to.</summary>
        public BindingList<UIDebtorNoticeInvoice> InvoicesInfo { get; set; }

        public DebtorNoticeGrouping Grouping
        {
            get { return Inner.Grouping; }
        }

        public IList<MatterAccountSummary> MatterSummaries
        {
            get { return Inner.MatterSummaries ?? new List<MatterAccountSummary>(); }
        }

        /// <summary>The client of the notice's (first) invoice.</summary>
        public FormattedClient Client
        {
            get { return Invoices == null ? null : Invoices.Select(iv => iv.Client).FirstOrDefault(); }
        }

        /// <summary>The matter of the notice's (first) invoice.</summary>
        public FormattedMatter Matter
        {
            get { return Invoices == null ? null : Invoices.Select(iv => iv.Matter).FirstOrDefault(); }
        }

        /// <summary>Whom the invoices are billed to: the (first) invoice's billing entity.</summary>
        public FormattedEntity BillingContact
        {
            get { return Invoices == null ? null : Invoices.Select(iv => iv.BillingEntity).FirstOrDefault(); }
        }

        /// <summary>The name the notice is listed under: its group's (the client's, billing contact's, matter's or plan's).</summary>
        public string ListingDisplayName
        {
            get
            {
                switch (Grouping)
                {
                    case DebtorNoticeGrouping.Client:
                        return Client == null ? null : Client.FullName;
                    case DebtorNoticeGrouping.BillingContact:
                        return BillingContact == null ? null : BillingContact.DisplayName;
                    case DebtorNoticeGrouping.Plan:
                        return InvoicesInfo == null ? null : InvoicesInfo.Select(ii => ii.Inner.Plan == null ? null : ii.Inner.Plan.PlanName).FirstOrDefault();
                    case DebtorNoticeGrouping.Invoice:
                        return Invoices == null ? null : Invoices.Select(iv => iv.InvoiceNumber).FirstOrDefault();
                    default:
                        return Matter == null ? null : Matter.DisplayName;
                }
            }
        }

        public object Distributable { get; set; }

        public DistributionProcessStatus DistributionProcessStatus { get; set; }

        public IDictionary<string, object> DistributionArgs
        {
            get { return _args; }
        }

        public string StatusMessage { get; set; }

        public IList<Exception> Exceptions
        {
            get { return _exceptions; }
        }

        public DistributionOptions DistributionOptions
        {
            get { return null; }
        }
    }

    /// <summary>An invoice of a debtor notice and the debtor plan stage it moves on to.</summary>
    public class UIDebtorNoticeInvoice : Decorator<DebtorNoticeInvoice>
    {
        public UIDebtorNoticeInvoice(DebtorNoticeInvoice inner)
            : base(inner)
        {
        }

        public FormattedInvoiceSummary Invoice { get; set; }

        public LANBEREX.Infrastructure.Domain.DebtorPlanStage NextStage
        {
            get { return Inner.NextStage; }
        }
    }
}
