using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    public sealed partial class DisbursementCategory : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.DisbursementCategory",
                c => new
                    {
                        DisbursementCategoryID = c.Long(nullable: false, identity: true),
                        GosCode = c.String(nullable: false, maxLength: 4000),
                        Description = c.String(nullable: false, maxLength: 4000),
                        IsEnabled = c.Boolean(nullable: false),
                        RowLastUpdateBy = c.String(maxLength: 1000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        RowCreateDate = c.DateTime(nullable: false),
                        RowCreateBy = c.String(maxLength: 50),
                        RowLastUpdateDate = c.DateTime(nullable: false),
                        RowLastUpdateDcs = c.String(maxLength: 50),
                        MaintenanceFlag = c.Boolean(nullable: false),
                        LookupKey = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.DisbursementCategoryID);
            
            AddColumn("dbo.Disbursement", "DisbursementCategoryID", c => c.Long());
            AddColumn("dbo.Disbursement", "BillingStageID", c => c.Long());
            CreateIndex("dbo.Disbursement", "DisbursementCategoryID");
            CreateIndex("dbo.Disbursement", "BillingStageID");
            AddForeignKey("dbo.Disbursement", "BillingStageID", "dbo.MatterBillingStage", "MatterBillingStageID");
            AddForeignKey("dbo.Disbursement", "DisbursementCategoryID", "dbo.DisbursementCategory", "DisbursementCategoryID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Disbursement", "DisbursementCategoryID", "dbo.DisbursementCategory");
            DropForeignKey("dbo.Disbursement", "BillingStageID", "dbo.MatterBillingStage");
            DropIndex("dbo.Disbursement", new[] { "BillingStageID" });
            DropIndex("dbo.Disbursement", new[] { "DisbursementCategoryID" });
            DropColumn("dbo.Disbursement", "BillingStageID");
            DropColumn("dbo.Disbursement", "DisbursementCategoryID");
            DropTable("dbo.DisbursementCategory");
        }
    }
}
