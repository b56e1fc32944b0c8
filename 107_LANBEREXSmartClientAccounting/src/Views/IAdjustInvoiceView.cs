/*
 * Invoice adjustment view contract. It receives the matter invoice aggregate through two members,
 * one for the invoice and one for the matter summary, and it also receives the formatted items. A
 * single lookup call brings item types, statuses, tax codes, templates and debtor plans, and
 * BillItemsLater takes an array of fee items.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IAdjustInvoiceView
    {
        void UpdateInvoice(MatterInvoiceAggregate matterInvoice);
        void UpdateMatterSummary(MatterInvoiceAggregate matterInvoice);
        void UpdateInvoiceItems(IList<FormattedInvoiceItem> invoiceItems);
        void UpdateLookUp(IList<InvoiceItemTypeInfo> invoiceItemTypes, IList<InvoiceStatusTypeInfo> invoiceStatusTypes, IList<TaxCodeDefinition> taxCodes, IList<ReportVariationInfo> invoiceTemplates, IList<UIDebtorPlan> debtorPlans);
        void BillItemsLater(FormattedInvoiceItem[] feeInvoiceItems);
    }
}
