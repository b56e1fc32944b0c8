/*
 * Adds a Warning text column to ChequeRequisition, and Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CRE3316_ChequeRequisitionWarnings : DbMigration
    {
        public override void Up()
        {
            // Caps the text at 4000 characters, and the column stays nullable.
            AddColumn("dbo.ChequeRequisition", "Warning", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ChequeRequisition", "Warning");
        }
    }
}
