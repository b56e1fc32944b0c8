/*
 * Adds a Notes text column to dbo.ChequeRequisition on Up, and removes it along with its data on
 * Down.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingNotesColumnPaymentRequest : DbMigration
    {
        public override void Up()
        {
            // The column is nullable and capped at 4000 characters, so existing requisitions start
            // with NULL.
            AddColumn("dbo.ChequeRequisition", "Notes", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ChequeRequisition", "Notes");
        }
    }
}
