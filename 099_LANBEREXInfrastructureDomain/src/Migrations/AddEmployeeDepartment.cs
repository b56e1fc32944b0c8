/*
 * Adds a free-text EmployeeDepartment column to invoice items, nullable so existing rows need no
 * value, and drops it on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEmployeeDepartment : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.InvoiceItem", "EmployeeDepartment", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.InvoiceItem", "EmployeeDepartment");
        }
    }
}
