/*
 * Removes the 4000-character limit from three text columns of dbo.Invoice: Comments,
 * InternalComments and Note.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceNotesLength : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.Invoice", "Comments", c => c.String());
            AlterColumn("dbo.Invoice", "InternalComments", c => c.String());
            AlterColumn("dbo.Invoice", "Note", c => c.String());
        }
        
        public override void Down()
        {
            // Reapplying maxLength 4000 fails if any of these values exceeds 4000 characters. The
            // columns are restored in the reverse order of Up.
            AlterColumn("dbo.Invoice", "Note", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Invoice", "InternalComments", c => c.String(maxLength: 4000));
            AlterColumn("dbo.Invoice", "Comments", c => c.String(maxLength: 4000));
        }
    }
}
