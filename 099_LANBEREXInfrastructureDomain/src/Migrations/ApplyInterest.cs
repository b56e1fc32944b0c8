/*
 * Adds a required InterestApplicable flag to DebtorPlan and makes the DebtorPlanID columns of
 * AccountingMatter and Client indexed foreign keys to DebtorPlan; Down undoes these steps in
 * reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ApplyInterest : DbMigration
    {
        public override void Up()
        {
            // The false default gives existing DebtorPlan rows a value, so a non-nullable column
            // can be added to a table that already holds data.
            AddColumn("dbo.DebtorPlan", "InterestApplicable", c => c.Boolean(nullable: false, defaultValue: false));
            CreateIndex("dbo.AccountingMatter", "DebtorPlanID");
            CreateIndex("dbo.Client", "DebtorPlanID");
            AddForeignKey("dbo.Client", "DebtorPlanID", "dbo.DebtorPlan", "DebtorPlanID");
            AddForeignKey("dbo.AccountingMatter", "DebtorPlanID", "dbo.DebtorPlan", "DebtorPlanID");
        }
        
        public override void Down()
        {
            // The foreign keys are dropped before the indexes on the same columns, the reverse of
            // Up.
            DropForeignKey("dbo.AccountingMatter", "DebtorPlanID", "dbo.DebtorPlan");
            DropForeignKey("dbo.Client", "DebtorPlanID", "dbo.DebtorPlan");
            DropIndex("dbo.Client", new[] { "DebtorPlanID" });
            DropIndex("dbo.AccountingMatter", new[] { "DebtorPlanID" });
            DropColumn("dbo.DebtorPlan", "InterestApplicable");
        }
    }
}
