/*
 * Configures how Entity Framework 6 maps InvoiceItem onto the InvoiceItem table. It sets the key,
 * string limits, required columns and decimal precision, a row-version concurrency column, and
 * explicit column names. It also sets seven optional foreign-key links. All rules are set in the
 * constructor and take effect only when an instance is registered with a DbModelBuilder.
 */
using System.Data.Entity.ModelConfiguration;

namespace LANBEREX.Infrastructure.Domain.Models.Mapping
{
  public class InvoiceItemMap : EntityTypeConfiguration<InvoiceItem>
  {
    public InvoiceItemMap()
    {
      // Primary Key
      HasKey(t => t.InvoiceItemID);

      // Properties
      Property(t => t.Title)
        .IsRequired()
        .HasMaxLength(4000);

      // Timestamp is an 8-byte, store-generated row version that also acts as a concurrency token.
      // EF puts its original value in the WHERE clause of updates and deletes. If another writer
      // has changed the row since it was loaded, the statement affects zero rows and the save
      // fails with a concurrency exception instead of overwriting.
      Property(t => t.Timestamp)
        .IsRequired()
        .IsFixedLength()
        .HasMaxLength(8)
        .IsRowVersion();

      Property(t => t.CreatedBy)
        .HasMaxLength(50);

      Property(t => t.LastUpdatedBy)
        .HasMaxLength(50);

      // Strings without IsRequired, such as ReferenceNumber, SupplierName and TaskTypeName, stay
      // nullable. The 4000 limit shapes the column type and is also checked by EF validation
      // before saving.
      Property(t => t.ReferenceNumber)
        .HasMaxLength(4000);

      Property(t => t.SupplierName)
        .HasMaxLength(4000);

      Property(t => t.TaskTypeName)
        .HasMaxLength(4000);

      // Tax keeps 29 digits, 10 of them after the decimal point, so magnitudes just under 10^19
      // still fit. No other decimal property gets explicit precision in this map.
      Property(t => t.Tax).HasPrecision(29, 10);

      // Table & Column Mappings
      ToTable("InvoiceItem");
      // Every column name equals its property name. Because the names are explicit, renaming a
      // property keeps it bound to the same column.
      Property(t => t.InvoiceItemID).HasColumnName("InvoiceItemID");
      Property(t => t.InvoiceID).HasColumnName("InvoiceID");
      Property(t => t.ItemType).HasColumnName("ItemType");
      Property(t => t.Title).HasColumnName("Title");
      Property(t => t.Summary).HasColumnName("Summary");
      Property(t => t.Units).HasColumnName("Units");
      Property(t => t.UnitPrice).HasColumnName("UnitPrice");
      Property(t => t.Tax).HasColumnName("Tax");
      Property(t => t.AdjustedTotal).HasColumnName("AdjustedTotal");
      Property(t => t.WorkItemEntryID).HasColumnName("WorkItemEntryID");
      Property(t => t.BillingStageID).HasColumnName("BillingStageID");
      Property(t => t.DisbursementID).HasColumnName("DisbursementID");
      Property(t => t.ReferenceDate).HasColumnName("ReferenceDate");
      Property(t => t.OrderIndex).HasColumnName("OrderIndex");
      Property(t => t.TaxCode).HasColumnName("TaxCode");
      Property(t => t.ParentInvoiceItemID).HasColumnName("ParentInvoiceItemID");
      Property(t => t.Timestamp).HasColumnName("Timestamp");
      Property(t => t.CreatedOn).HasColumnName("CreatedOn");
      Property(t => t.CreatedBy).HasColumnName("CreatedBy");
      Property(t => t.LastUpdatedOn).HasColumnName("LastUpdatedOn");
      Property(t => t.LastUpdatedBy).HasColumnName("LastUpdatedBy");
      Property(t => t.FeeEarnerID).HasColumnName("FeeEarnerID");
      Property(t => t.IsGroupHeader).HasColumnName("IsGroupHeader");
      Property(t => t.AccountID).HasColumnName("AccountID");
      Property(t => t.ReferenceNumber).HasColumnName("ReferenceNumber");
      Property(t => t.AdjustedUnits).HasColumnName("AdjustedUnits");
      Property(t => t.BillAsItemised).HasColumnName("BillAsItemised");
      Property(t => t.UniqueID).HasColumnName("UniqueID");
      Property(t => t.SourceInvoiceID).HasColumnName("SourceInvoiceID");
      Property(t => t.SupplierName).HasColumnName("SupplierName");
      Property(t => t.TaskTypeName).HasColumnName("TaskTypeName");
      Property(t => t.AdjustedUnitPrice).HasColumnName("AdjustedUnitPrice");
      Property(t => t.OriginalBillingAmount).HasColumnName("OriginalBillingAmount");
      Property(t => t.AdjustedOriginalTotal).HasColumnName("AdjustedOriginalTotal");
      Property(t => t.UTBMSTaskCode).HasColumnName("UTBMSTaskCode");
      Property(t => t.UTBMSActivityCode).HasColumnName("UTBMSActivityCode");
      Property(t => t.UTBMSExpenseCode).HasColumnName("UTBMSExpenseCode");
      Property(t => t.IsSystem).HasColumnName("IsSystem");
      Property(t => t.PaymentStatus).HasColumnName("PaymentStatus");

      // Relationships
      HasOptional(t => t.Disbursement)
        .WithMany(t => t.InvoiceItems)
        .HasForeignKey(d => d.DisbursementID);
      HasOptional(t => t.FeeEarner)
        .WithMany(t => t.InvoiceItems)
        .HasForeignKey(d => d.FeeEarnerID);
      // Invoice is optional, so an item can be saved with a null InvoiceID.
      HasOptional(t => t.Invoice)
        .WithMany(t => t.InvoiceItems)
        .HasForeignKey(d => d.InvoiceID);
      // WithMany() gives SourceInvoice no inverse collection. Both InvoiceID and SourceInvoiceID
      // reference Invoice, but Invoice.InvoiceItems stays tied only to InvoiceID.
      HasOptional(t => t.SourceInvoice)
        .WithMany()
        .HasForeignKey(d => d.SourceInvoiceID);
      // This link points back to InvoiceItem itself. An item may sit under a parent item, and an
      // item's InvoiceItems collection holds its child items.
      HasOptional(t => t.ParentInvoiceItem)
        .WithMany(t => t.InvoiceItems)
        .HasForeignKey(d => d.ParentInvoiceItemID);
      HasOptional(t => t.WorkItemEntry)
        .WithMany(t => t.InvoiceItems)
        .HasForeignKey(d => d.WorkItemEntryID);
      HasOptional(t => t.BillingStage)
        .WithMany(t => t.InvoiceItems)
        .HasForeignKey(d => d.BillingStageID);

    }
  }
}
