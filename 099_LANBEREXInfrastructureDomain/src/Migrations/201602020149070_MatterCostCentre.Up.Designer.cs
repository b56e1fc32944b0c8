using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.History;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class MatterCostCentre : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingMatter", "CostCentreID", c => c.Long());
            CreateIndex("dbo.AccountingMatter", "CostCentreID");
            AddForeignKey("dbo.AccountingMatter", "CostCentreID", "dbo.CostCentre", "CostCenterID");
        }

        public override void Down()
        {
            DropForeignKey("dbo.AccountingMatter", "CostCentreID", "dbo.CostCentre");
            DropIndex("dbo.AccountingMatter", new[] { "CostCentreID" });
            DropColumn("dbo.AccountingMatter", "CostCentreID");
        }
    }
}
