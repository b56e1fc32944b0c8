using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class BillingPlanActivityType : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.BillingPlanStage", "ActivityType", c => c.Short());
            AddColumn("dbo.BillingPlanStage", "DisbursementCategoryID", c => c.Long());
            AddColumn("dbo.BillingPlanStage", "EstimatedDisbursements", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.MatterBillingStage", "ActivityType", c => c.Short());
            AddColumn("dbo.MatterBillingStage", "DisbursementCategoryID", c => c.Long());
            AddColumn("dbo.MatterBillingStage", "EstimatedDisbursements", c => c.Decimal(precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterBillingStage", "EstimatedDisbursements");
            DropColumn("dbo.MatterBillingStage", "DisbursementCategoryID");
            DropColumn("dbo.MatterBillingStage", "ActivityType");
            DropColumn("dbo.BillingPlanStage", "EstimatedDisbursements");
            DropColumn("dbo.BillingPlanStage", "DisbursementCategoryID");
            DropColumn("dbo.BillingPlanStage", "ActivityType");
        }
    }
}
