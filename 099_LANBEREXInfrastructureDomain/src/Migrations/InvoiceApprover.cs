/*
 * Gives each invoice an optional approver by adding a nullable ApproverID column to dbo.Invoice,
 * indexed and keyed to dbo.Employee.EmployeeID.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceApprover : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Invoice", "ApproverID", c => c.Long());
            CreateIndex("dbo.Invoice", "ApproverID");
            AddForeignKey("dbo.Invoice", "ApproverID", "dbo.Employee", "EmployeeID");
        }
        
        public override void Down()
        {
            // This mirrors Up in reverse, since the column can't be dropped while the key and
            // index depend on it.
            DropForeignKey("dbo.Invoice", "ApproverID", "dbo.Employee");
            DropIndex("dbo.Invoice", new[] { "ApproverID" });
            DropColumn("dbo.Invoice", "ApproverID");
        }
    }
}
