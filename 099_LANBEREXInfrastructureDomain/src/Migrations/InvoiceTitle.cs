/*
 * Adds an InvoiceTitle text column of unlimited length to dbo.Invoice; Down drops it along with
 * any titles stored there.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceTitle : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Invoice", "InvoiceTitle", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Invoice", "InvoiceTitle");
        }
    }
}
