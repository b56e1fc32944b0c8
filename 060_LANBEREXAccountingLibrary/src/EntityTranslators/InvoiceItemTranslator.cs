using System;
using LANBEREX.Accounting.Interface.AccountingEvents;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Interface.Services;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using System.Linq;

namespace LANBEREX.Accounting.Library.EntityTranslators
{
    /// <summary>
    ///   Translates an InvoiceItem entity to and from a InvoiceItemAggregate data transfer object.
    /// </summary>
    public class InvoiceItemTranslator : IEntityTranslator
    {
        /// <summary>
        ///   Determines whether this translator can translate the specified source type into
        ///   the specified target type.
        /// </summary>
        /// <param name="targetType"> Type of the target. </param>
        /// <param name="sourceType"> Type of the source. </param>
        /// <returns> <b>true</b> if the translator can translate, otherwise <b>false</b> . </returns>
        public bool CanTranslate(Type targetType, Type sourceType)
        {
            // The && checks bind tighter than the ||, so this accepts exactly five
            // source-to-target pairings. A SaleLineItem is never turned into an
            // InvoiceItemAggregate. This list must match the branches in Translate, which throws
            // for any other pairing.
            return typeof(InvoiceItem).IsAssignableFrom(targetType) &&
                typeof(InvoiceItemAggregate).IsAssignableFrom(sourceType) ||
                typeof(SaleLineItem).IsAssignableFrom(targetType) &&
                typeof(InvoiceItem).IsAssignableFrom(sourceType) ||
                typeof(SaleLineItem).IsAssignableFrom(targetType) &&
                typeof(InvoiceItemAggregate).IsAssignableFrom(sourceType) ||
                typeof(InvoiceItemAggregate).IsAssignableFrom(targetType) &&
                typeof(InvoiceItem).IsAssignableFrom(sourceType)||
                typeof(InvoiceItem).IsAssignableFrom(targetType) &&
                typeof(SaleLineItem).IsAssignableFrom(sourceType);
        }

        /// <summary>
        ///   Determines whether this translator can translate the specified source type into
        ///   the specified target type.
        /// </summary>
        /// <typeparam name="TTarget">The type of the target.</typeparam>
        /// <typeparam name="TSource">The type of the source.</typeparam>
        /// <returns><b>true</b> if the translator can translate, otherwise <b>false</b>.</returns>
        public bool CanTranslate<TTarget, TSource>()
        {
            return CanTranslate(typeof(TTarget), typeof(TSource));
        }

        /// <summary>
        ///   Translates the specified source to the specified target type.
        /// </summary>
        /// <param name="service"> Service through which this method is called. </param>
        /// <param name="targetType"> Type of the target. </param>
        /// <param name="source"> The source. </param>
        /// <returns> The source translated to the specified target type. </returns>
        ///<exception cref="EntityTranslatorException">Thrown if the specified source cannot be translated to the specified target type.</exception>
        public object Translate(IEntityTranslatorService service, Type targetType, object source)
        {
            // Each branch tests the runtime type of the source with "is" and the target with
            // IsAssignableFrom, so subclasses on either side take the same branch. Only the first
            // matching branch runs.
            if (source is InvoiceItemAggregate && typeof(InvoiceItem).IsAssignableFrom(targetType))
            {
                //we need to map any incoming disbursement or work items in
                var ia = (InvoiceItemAggregate) source;
                // The aggregate's own InvoiceItem is filled in and returned. The result is the
                // same instance the aggregate holds, not a new entity.
                var ii = ia.InvoiceItem;
                // The linked work item entry and disbursement are only attached when the aggregate
                // carries them. A null leaves whatever the item already references.
                if (ia.WorkItemEntry != null)
                {
                    //make sure the work item entry is available
                    ii.WorkItemEntry = ia.WorkItemEntry;
                }
                if (ia.Disbursement != null)
                {
                    //make sure the disbursement is available
                    ii.Disbursement = ia.Disbursement;
                }
                if (ia.ChildItems != null)
                {
                    // Each child goes back through the service, so nested children of any depth
                    // are converted by whichever translator the service picks. A null ChildItems
                    // leaves the existing InvoiceItems untouched.
                    ii.InvoiceItems.Assign(ia.ChildItems.Select(ci => service.Translate<InvoiceItem>(ci)));
                }
                return ii;
            }

            // This branch builds the transfer form sent over the web service.
            if (source is InvoiceItem && typeof(InvoiceItemAggregate).IsAssignableFrom(targetType))
            {   //converting back to a matter item for transmission...
                var ii = (InvoiceItem) source;
                // The item, disbursement and work item entry are passed through Clone rather than
                // put on the aggregate directly. ChildItems is always an array here, empty when
                // the item has no children.
                var ret = new InvoiceItemAggregate
                    {
                        InvoiceItem = ii.Clone(),
                        Disbursement = ii.Disbursement != null ? ii.Disbursement.Clone() : null,
                        WorkItemEntry = ii.WorkItemEntry != null ? ii.WorkItemEntry.Clone() : null,
                        ChildItems = ii.InvoiceItems.Select(ii2 => service.Translate<InvoiceItemAggregate>(ii2)).ToArray(),
                        SourceInvoiceID = ii.SourceInvoiceID,
                        SourceMatterID = ii.SourceInvoiceID != null ? ii.SourceInvoice.MatterID : null
                    };
                return ret;
            }

            // Units falls back to 1 when the item has none. For example, null units at a unit
            // price of 50 give a sale line with Units 1 and UnitPrice 50. ItemType is cast through
            // int into the InvoiceItemType enum, so the numeric values of the two must line up.
            if (source is InvoiceItem && typeof(SaleLineItem).IsAssignableFrom(targetType))
            {
                InvoiceItem ii = (InvoiceItem)source;
                return new SaleLineItem
                {
                    Description = ii.Title,
                    Summary = ii.Summary,
                    ReferenceDate = ii.ReferenceDate,
                    ReferenceNumber = ii.ReferenceNumber,
                    DisbursementID = ii.DisbursementID,
                    TaskTypeName = ii.TaskTypeName, // EVENT_TASK_TYPE_NAME_FIELD
                    UTBMSExpenseCode = ii.UTBMSExpenseCode, // EVENT_TASK_EXPENSE_CODE_FIELD
                    UTBMSTaskCode = ii.UTBMSTaskCode, // EVENT_TASK_CODE_FIELD
                    UTBMSActivityCode = ii.UTBMSActivityCode, // EVENT_ACTIVITY_CODE_FIELD
                    SupplierName = ii.SupplierName, // EVENT_SUPPLIER_NAME_FIELD
                    Date = ii.ReferenceDate,
                    ItemType = (InvoiceItemType)(int)ii.ItemType,
                    Tax = ii.Tax,
                    TaxCodeID = ii.TaxCode,
                    UnitPrice = ii.UnitPrice,
                    AdjustedTotal = ii.AdjustedTotal,
                    AdjustedUnits = ii.AdjustedUnits,
                    AdjustedUnitPrice = ii.AdjustedUnitPrice,
                    OriginalBillingAmount = ii.OriginalBillingAmount,
                    AdjustedOriginalTotal = ii.AdjustedOriginalTotal,
                    BillAsItemised = ii.BillAsItemised,
                    Units = ii.Units ?? 1,
                    WorkItemEntryID = ii.WorkItemEntryID,
                    BillingStageID = ii.BillingStageID,
                    FeeEarnerID = ii.FeeEarnerID,
                    OrderIndex = ii.OrderIndex,
                    AccountID = ii.AccountID,
                    SourceInvoiceID = ii.SourceInvoiceID,
                    IsSystem = ii.IsSystem,
                    EmployeeDepartment = ii.EmployeeDepartment,
                    AmountPaid = ii.ItemAmountPaid,
                    PaymentStatus = ii.PaymentStatus,
                    SubItems = ii.InvoiceItems.Count > 0 ? ii.InvoiceItems.Select(
                        ci => service.Translate<SaleLineItem>(ci)).ToList() : null
                };
            }
            
            // Here the source invoice and matter ids come from the aggregate, not from the wrapped
            // item. This is the only branch that fills in SourceMatterID.
            if (source is InvoiceItemAggregate && typeof(SaleLineItem).IsAssignableFrom(targetType))
            {
                var ia = (InvoiceItemAggregate)source;
                var ii = ia.InvoiceItem;
                return new SaleLineItem
                {
                    Description = ii.Title,
                    Summary = ii.Summary,
                    ReferenceDate = ii.ReferenceDate,
                    ReferenceNumber = ii.ReferenceNumber,
                    DisbursementID = ii.DisbursementID,
                    Date = ii.ReferenceDate,
                    ItemType = (InvoiceItemType)(int)ii.ItemType,
                    Tax = ii.Tax,
                    TaxCodeID = ii.TaxCode,
                    UnitPrice = ii.UnitPrice,
                    AdjustedTotal = ii.AdjustedTotal,
                    AdjustedUnits = ii.AdjustedUnits,
                    AdjustedUnitPrice = ii.AdjustedUnitPrice,
                    OriginalBillingAmount = ii.OriginalBillingAmount,
                    AdjustedOriginalTotal = ii.AdjustedOriginalTotal,
                    BillAsItemised = ii.BillAsItemised,
                    Units = ii.Units ?? 1,
                    WorkItemEntryID = ii.WorkItemEntryID,
                    BillingStageID = ii.BillingStageID,
                    SupplierName = ii.SupplierName, // EVENT_SUPPLIER_NAME_FIELD
                    TaskTypeName = ii.TaskTypeName, // EVENT_TASK_TYPE_NAME_FIELD
                    UTBMSActivityCode = ii.UTBMSActivityCode, // EVENT_ACTIVITY_CODE_FIELD
                    UTBMSTaskCode = ii.UTBMSTaskCode, // EVENT_TASK_CODE_FIELD
                    UTBMSExpenseCode = ii.UTBMSExpenseCode, // EVENT_TASK_EXPENSE_CODE_FIELD
                    OrderIndex = ii.OrderIndex,
                    FeeEarnerID = ii.FeeEarnerID,
                    AccountID = ii.AccountID,
                    SourceInvoiceID = ia.SourceInvoiceID,
                    SourceMatterID = ia.SourceMatterID,
                    IsSystem = ii.IsSystem,
                    PaymentStatus = ii.PaymentStatus,
                    SubItems = ia.ChildItems != null && ia.ChildItems.Length > 0 ? ia.ChildItems.Select(
                        ci => service.Translate<SaleLineItem>(ci)).ToList() : null
                };
            }

            // This branch always creates a new InvoiceItem. The item's Date becomes ReferenceDate,
            // and Description becomes Title.
            if (source is SaleLineItem && typeof(InvoiceItem).IsAssignableFrom(targetType))
            {
                SaleLineItem item = (SaleLineItem)source;
                var invoiceItem = new InvoiceItem
                {
                    ItemType = (short)item.ItemType,
                    ReferenceDate = item.Date,
                    ReferenceNumber = item.ReferenceNumber,
                    TaskTypeName = item.TaskTypeName, // EVENT_TASK_TYPE_NAME_FIELD
                    UTBMSExpenseCode = item.UTBMSExpenseCode, // EVENT_TASK_EXPENSE_CODE_FIELD
                    UTBMSTaskCode = item.UTBMSTaskCode, // EVENT_TASK_CODE_FIELD
                    UTBMSActivityCode = item.UTBMSActivityCode, // EVENT_ACTIVITY_CODE_FIELD
                    SupplierName = item.SupplierName, // EVENT_SUPPLIER_NAME_FIELD
                    Title = item.Description,
                    Summary = item.Summary,
                    Units = item.Units,
                    UnitPrice = item.UnitPrice,
                    AdjustedTotal = item.AdjustedTotal,
                    AdjustedUnits = item.AdjustedUnits,
                    AdjustedUnitPrice = item.AdjustedUnitPrice,
                    OriginalBillingAmount = item.OriginalBillingAmount,
                    AdjustedOriginalTotal = item.AdjustedOriginalTotal,
                    BillAsItemised = item.BillAsItemised,
                    Tax = item.Tax,
                    TaxCode = item.TaxCodeID,
                    OrderIndex = item.OrderIndex,
                    DisbursementID = item.DisbursementID,
                    WorkItemEntryID = item.WorkItemEntryID,
                    BillingStageID = item.BillingStageID,
                    FeeEarnerID = item.FeeEarnerID,
                    AccountID = item.AccountID,
                    SourceInvoiceID = item.SourceInvoiceID,
                    IsSystem = item.IsSystem,
                    EmployeeDepartment = item.EmployeeDepartment,
                    ItemAmountPaid = item.AmountPaid,
                    PaymentStatus = item.PaymentStatus
                };

                // Any non-null SubItems marks the item as a group header, even an empty list.
                // Since the other branches emit null for no children, a round trip keeps leaf
                // items as non-headers.
                if (item.SubItems != null)
                {
                    invoiceItem.IsGroupHeader = true;
                    invoiceItem.InvoiceItems.Assign(item.SubItems.Select(
                        ci => service.Translate<InvoiceItem>(ci)).ToList());
                }

                return invoiceItem;
            }

            // This is reached for every pairing not handled above, including a null source.
            throw new EntityTranslatorException("Not supported");
        }

        /// <summary>
        ///   Translates the specified source to the specified target type.
        /// </summary>
        /// <typeparam name="TTarget"> Type of the target. </typeparam>
        /// <param name="service"> Service through which this method is called. </param>
        /// <param name="source"> The source. </param>
        /// <returns> The source translated to the specified target type. </returns>
        ///<exception cref="EntityTranslatorException">Thrown if the specified source cannot be translated to the specified target type.</exception>
        public TTarget Translate<TTarget>(IEntityTranslatorService service, object source)
        {
            // The cast holds because each branch returns the type its target check asks for.
            return (TTarget)Translate(service, typeof(TTarget), source);
        }
    }
}
