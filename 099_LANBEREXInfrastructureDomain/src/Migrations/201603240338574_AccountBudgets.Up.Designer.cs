using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.History;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class AccountBudgets : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountBudget", "DivisionID", c => c.Long());
            AddColumn("dbo.AccountBudget", "CostCentreID", c => c.Long());
        }

        public override void Down()
        {
            DropColumn("dbo.AccountBudget", "CostCentreID");
            DropColumn("dbo.AccountBudget", "DivisionID");
        }
    }
}
