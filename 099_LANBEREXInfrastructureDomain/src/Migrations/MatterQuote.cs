/*
 * Defines an Entity Framework 6 migration that creates the dbo.Costings table and adds JobTitle
 * and EstimatedHours columns to both dbo.BillingPlanStage and dbo.MatterBillingStage. Down undoes
 * these changes in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MatterQuote : DbMigration
    {
        public override void Up()
        {
            // CostingID is an identity key, so the database assigns its values. String columns
            // with no maxLength have no length limit.
            CreateTable(
                "dbo.Costings",
                c => new
                    {
                        CostingID = c.Long(nullable: false, identity: true),
                        CostingNumber = c.String(),
                        Rate = c.Decimal(nullable: false, precision: 29, scale: 10),
                        LocalExpiryTime = c.DateTime(nullable: false),
                        Extent = c.Binary(),
                        LocalTimeZoneOffSet = c.DateTime(nullable: false),
                        FileName = c.String(),
                        isInchange = c.DateTime(nullable: false),
                        InterestRate = c.String(),
                        rowguid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.CostingID);
            
            AddColumn("dbo.BillingPlanStage", "JobTitle", c => c.String());
            AddColumn("dbo.BillingPlanStage", "EstimatedHours", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            // These are the same two columns with the same types as on dbo.BillingPlanStage, so
            // both stage tables keep matching shapes.
            AddColumn("dbo.MatterBillingStage", "JobTitle", c => c.String());
            AddColumn("dbo.MatterBillingStage", "EstimatedHours", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            // Columns come off in the reverse of the order they were added, and the table goes
            // last, so rollback mirrors Up and loses the data in these columns.
            DropColumn("dbo.MatterBillingStage", "EstimatedHours");
            DropColumn("dbo.MatterBillingStage", "JobTitle");
            DropColumn("dbo.BillingPlanStage", "EstimatedHours");
            DropColumn("dbo.BillingPlanStage", "JobTitle");
            DropTable("dbo.Costings");
        }
    }
}
