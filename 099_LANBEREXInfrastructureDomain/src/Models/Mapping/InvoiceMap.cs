/*
 * Configures the EF6 mapping of Invoice onto the Invoice table. It sets the key, string limits, a
 * row-version concurrency column, unbounded text columns and explicit column names. It also
 * defines seven links, of which only Matter is required. Approvers, billing entity, debtor plan,
 * transaction and parent invoice are all optional. The rules apply once an instance is registered
 * with a DbModelBuilder.
 */
using System.Data.Entity.ModelConfiguration;

namespace LANBEREX.Infrastructure.Domain.Models.Mapping
{
  public class InvoiceMap : EntityTypeConfiguration<Invoice>
  {
    public InvoiceMap()
    {
      // Primary Key
      HasKey(t => t.InvoiceID);

      // Properties
      Property(t => t.InvoiceNumber)
        .HasMaxLength(50);

      // BillingEntityName and BillingEntityAddress are required even though the BillingEntity link
      // is optional. An invoice therefore stores its own copy of the name and address, and a null
      // in either fails validation.
      Property(t => t.BillingEntityName)
        .IsRequired()
        .HasMaxLength(4000);

      Property(t => t.BillingEntityAddress)
        .IsRequired()
        .HasMaxLength(4000);

      // Same 8-byte row-version concurrency token as the other maps. A stale update or delete
      // affects zero rows and fails the save.
      Property(t => t.Timestamp)
        .IsRequired()
        .IsFixedLength()
        .HasMaxLength(8)
        .IsRowVersion();

      Property(t => t.CreatedBy)
        .HasMaxLength(50);

      Property(t => t.LastUpdatedBy)
        .HasMaxLength(50);

      // HasMaxLength(null) asks the provider for its maximum length, which is nvarchar(max) on SQL
      // Server. Comments, InternalComments and Note are therefore not capped at 4000 like the
      // bounded strings.
      Property(t => t.Comments)
        .HasMaxLength(null);

      Property(t => t.InternalComments)
        .HasMaxLength(null);

      Property(t => t.Note)
        .HasMaxLength(null);

      // Table & Column Mappings
      ToTable("Invoice");
      // Column names repeat the property names. They are listed explicitly, so a property rename
      // does not move its column.
      Property(t => t.DraftApprovedDate).HasColumnName("DraftApprovedDate");
      Property(t => t.DraftApproverID).HasColumnName("DraftApproverID");
      Property(t => t.BillingEntityAddress).HasColumnName("BillingEntityAddress");
      Property(t => t.BillingEntityID).HasColumnName("BillingEntityID");
      Property(t => t.BillingEntityName).HasColumnName("BillingEntityName");
      Property(t => t.BillingPeriodEnd).HasColumnName("BillingPeriodEnd");
      Property(t => t.BillingPeriodStart).HasColumnName("BillingPeriodStart");
      Property(t => t.CancelDate).HasColumnName("CancelDate");
      Property(t => t.Comments).HasColumnName("Comments");
      Property(t => t.CreatedBy).HasColumnName("CreatedBy");
      Property(t => t.CreatedOn).HasColumnName("CreatedOn");
      Property(t => t.DebtorNoticeSentOn).HasColumnName("DebtorNoticeSentOn");
      Property(t => t.DebtorPlanID).HasColumnName("DebtorPlanID");
      Property(t => t.DebtorStageDays).HasColumnName("DebtorStageDays");
      Property(t => t.DisplayDate).HasColumnName("DisplayDate");
      Property(t => t.DueDate).HasColumnName("DueDate");
      Property(t => t.EventGuid).HasColumnName("EventGuid");
      Property(t => t.InternalComments).HasColumnName("InternalComments");
      Property(t => t.InvoiceDate).HasColumnName("InvoiceDate");
      Property(t => t.InvoiceID).HasColumnName("InvoiceID");
      Property(t => t.InvoiceNumber).HasColumnName("InvoiceNumber");
      Property(t => t.LastUpdatedBy).HasColumnName("LastUpdatedBy");
      Property(t => t.LastUpdatedOn).HasColumnName("LastUpdatedOn");
      Property(t => t.MatterID).HasColumnName("MatterID");
      Property(t => t.Note).HasColumnName("Note");
      Property(t => t.ParentInvoiceID).HasColumnName("ParentInvoiceID");
      Property(t => t.RetainedAmount).HasColumnName("RetainedAmount");
      Property(t => t.SentDate).HasColumnName("SentDate");
      Property(t => t.SplitInvoiceSetID).HasColumnName("SplitInvoiceSetID");
      Property(t => t.Status).HasColumnName("Status");
      Property(t => t.TemplateID).HasColumnName("TemplateID");
      Property(t => t.Timestamp).HasColumnName("Timestamp");
      Property(t => t.TotalAmount).HasColumnName("TotalAmount");
      Property(t => t.TransactionID).HasColumnName("TransactionID");
      Property(t => t.UniqueID).HasColumnName("UniqueID");
      Property(t => t.InvoiceTitle).HasColumnName("InvoiceTitle");
      Property(t => t.AutoBillingScheduleID).HasColumnName("AutoBillingScheduleID");
      Property(t => t.FeesTotal).HasColumnName("FeesTotal");
      Property(t => t.DisbursementsTotal).HasColumnName("DisbursementsTotal");
      Property(t => t.CostRecoveriesTotal).HasColumnName("CostRecoveriesTotal");
      Property(t => t.FeesChangedAmount).HasColumnName("FeesChangedAmount");
      Property(t => t.FeesChangedPercentage).HasColumnName("FeesChangedPercentage");
      Property(t => t.FinalApprovedDate).HasColumnName("FinalApprovedDate");
      Property(t => t.FinalApproverID).HasColumnName("FinalApproverID");

      // Relationships
      HasOptional(t => t.DebtorPlan)
        .WithMany(t => t.Invoices)
        .HasForeignKey(d => d.DebtorPlanID);
      HasOptional(t => t.BillingEntity)
        .WithMany(t => t.Invoices)
        .HasForeignKey(d => d.BillingEntityID);
      // This self-reference lets an invoice hang under a parent invoice. The ChildInvoices
      // collection on an invoice holds the invoices that point back to it.
      HasOptional(t => t.Parent)
        .WithMany(t => t.ChildInvoices)
        .HasForeignKey(d => d.ParentInvoiceID);
      // Matter is the only required link. MatterID is non-nullable in the model, so every invoice
      // must belong to a matter.
      HasRequired(t => t.Matter)
        .WithMany(t => t.Invoices)
        .HasForeignKey(d => d.MatterID);
      HasOptional(t => t.Transaction)
        .WithMany(t => t.Invoices)
        .HasForeignKey(d => d.TransactionID);
      // DraftApprover pairs with Invoices and FinalApprover with ApprovedInvoices. A navigation
      // property can serve only one relationship, so these two inverse names must stay distinct if
      // both links point to the same type.
      HasOptional(t => t.DraftApprover)
        .WithMany(t => t.Invoices)
        .HasForeignKey(d => d.DraftApproverID);
      HasOptional(t => t.FinalApprover)
        .WithMany(t => t.ApprovedInvoices)
        .HasForeignKey(d => d.FinalApproverID);

    }
  }
}
