/*
 * Creates the InvoiceInstalmentPlan table, whose rows each carry an amount, percentage,
 * outstanding balance, rank and due date, and Down removes it. InvoiceID is nullable, and no
 * foreign key is declared here.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceInstalmentPlan : DbMigration
    {
        public override void Up()
        {
            // Precision 29 with scale 10 leaves 19 digits before the decimal point for each money
            // column. Timestamp is a rowversion that SQL Server updates on every row change, so
            // Entity Framework can use it for concurrency checks.
            CreateTable(
                "dbo.InvoiceInstalmentPlan",
                c => new
                    {
                        InvoiceInstalmentPlanID = c.Long(nullable: false, identity: true),
                        InvoiceID = c.Long(),
                        Amount = c.Decimal(nullable: false, precision: 29, scale: 10),
                        Percentage = c.Decimal(nullable: false, precision: 29, scale: 10),
                        Outstanding = c.Decimal(nullable: false, precision: 29, scale: 10),
                        Rank = c.Int(nullable: false),
                        DueDate = c.DateTime(nullable: false),
                        IsAgreed = c.Int(nullable: false),
                        Timestamp = c
                            .Binary(
                                nullable: false,
                                fixedLength: true,
                                timestamp: true,
                                storeType: "rowversion"),
                        Actioned = c.DateTime(nullable: false),
                        Notes = c.String(maxLength: 50),
                        ReceiptDate = c.DateTime(nullable: false),
                        ReceiptNotes = c.String(maxLength: 50),
                        ETag = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.InvoiceInstalmentPlanID);
            
        }
        
        /// <summary>
        /// The whole table is dropped, with all its rows.
        /// </summary>
        public override void Down()
        {
            DropTable("dbo.InvoiceInstalmentPlan");
        }
    }
}
