/*
 * Maps InvoiceLabel to the InvoiceLabel table using EF6 fluent rules. It sets a key, an 8-byte
 * row-version concurrency column, 50-character audit user names, explicit column names, and a
 * required link to Invoice.
 */
using System.Data.Entity.ModelConfiguration;

namespace LANBEREX.Infrastructure.Domain.Models.Mapping
{
  public class InvoiceLabelMap : EntityTypeConfiguration<InvoiceLabel>
  {
    public InvoiceLabelMap()
    {
      // Primary Key
      HasKey(t => t.InvoiceLabelID);

      // Properties
      Property(t => t.Timestamp)
        .IsRequired()
        .IsFixedLength()
        .HasMaxLength(8)
        .IsRowVersion();

      Property(t => t.CreatedBy)
        .HasMaxLength(50);

      Property(t => t.LastUpdatedBy)
        .HasMaxLength(50);

      // Table & Column Mappings
      ToTable("InvoiceLabel");
      Property(t => t.InvoiceLabelID).HasColumnName("InvoiceLabelID");
      Property(t => t.InvoiceID).HasColumnName("InvoiceID");
      // LabelID is mapped as a plain column with no relationship configured here. InvoiceID, by
      // contrast, is made non-nullable in the model by the required Invoice link below, so a label
      // cannot be saved without an invoice.
      Property(t => t.LabelID).HasColumnName("LabelID");
      Property(t => t.Timestamp).HasColumnName("Timestamp");
      Property(t => t.CreatedOn).HasColumnName("CreatedOn");
      Property(t => t.CreatedBy).HasColumnName("CreatedBy");
      Property(t => t.LastUpdatedOn).HasColumnName("LastUpdatedOn");
      Property(t => t.LastUpdatedBy).HasColumnName("LastUpdatedBy");
      Property(t => t.UniqueID).HasColumnName("UniqueID");

      // Relationships
      HasRequired(t => t.Invoice)
        .WithMany(t => t.InvoiceLabels)
        .HasForeignKey(d => d.InvoiceID);

    }
  }
}
