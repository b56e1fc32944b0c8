using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Builders;
using System.Data.Entity.Migrations.History;
using LANBEREX.Infrastructure.Domain;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class AccountBudgetSet : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.AccountBudgetSet",
                c => new
                    {
                        AccountBudgetSetID = c.Long(nullable: false, identity: true),
                        SyncID = c.Long(nullable: false),
                        EnterpriseCode = c.String(nullable: false, maxLength: 4000),
                        IsActive = c.Boolean(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DateCreated = c.DateTime(nullable: false),
                        UserCreated = c.String(maxLength: 50),
                        DateModified = c.DateTime(nullable: false),
                        UserModified = c.String(maxLength: 50),
                        AccountingPeriodComboId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.AccountBudgetSetID);
            
            AddColumn("dbo.AccountBudget", "AccountBudgetSetID", c => c.Long());
        }

        public override void Down()
        {
            DropColumn("dbo.AccountBudget", "AccountBudgetSetID");
            DropTable("dbo.AccountBudgetSet");
        }
    }
}
