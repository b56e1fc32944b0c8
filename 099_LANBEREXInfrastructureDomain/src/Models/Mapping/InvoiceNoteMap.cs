/*
 * Maps InvoiceNote to the InvoiceNote table with EF6 fluent rules. It sets NoteID as the key, an
 * 8-byte row-version concurrency column, 50-character audit names, a required note text of up to
 * 4000 characters, and an optional link to Invoice.
 */
using System.Data.Entity.ModelConfiguration;

namespace LANBEREX.Infrastructure.Domain.Models.Mapping
{
  public class InvoiceNoteMap : EntityTypeConfiguration<InvoiceNote>
  {
    public InvoiceNoteMap()
    {
      // Primary Key
      HasKey(t => t.NoteID);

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

      // Note is non-nullable and capped at 4000 characters. Longer text fails EF validation before
      // reaching the database.
      Property(t => t.Note)
        .IsRequired()
        .HasMaxLength(4000);

      // Table & Column Mappings
      ToTable("InvoiceNote");
      Property(t => t.NoteID).HasColumnName("NoteID");
      // InvoiceID is the foreign key of the optional Invoice link below, so a note may be saved
      // without an invoice.
      Property(t => t.InvoiceID).HasColumnName("InvoiceID");
      Property(t => t.Note).HasColumnName("Note");
      Property(t => t.Timestamp).HasColumnName("Timestamp");
      Property(t => t.CreatedOn).HasColumnName("CreatedOn");
      Property(t => t.CreatedBy).HasColumnName("CreatedBy");
      Property(t => t.LastUpdatedOn).HasColumnName("LastUpdatedOn");
      Property(t => t.LastUpdatedBy).HasColumnName("LastUpdatedBy");
      Property(t => t.UniqueID).HasColumnName("UniqueID");

      // Relationships
      HasOptional(t => t.Invoice)
        .WithMany(t => t.InvoiceNotes)
        .HasForeignKey(d => d.InvoiceID);

    }
  }
}
