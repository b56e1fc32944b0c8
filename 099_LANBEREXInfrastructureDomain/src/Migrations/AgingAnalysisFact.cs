/*
 * Entity Framework 6 code-first migration that creates the dbo.AgingAnalysisFact table and drops
 * it again on rollback. The migrations runner calls Up and Down. The other half of this partial
 * class exposes the migration Id and model snapshot through IMigrationMetadata, which the runner
 * uses to order and record this step.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AgingAnalysisFact : DbMigration
    {
        public override void Up()
        {
            // Over30, Over60 and Over90 are decimal(18,2), keeping two decimal places. Acting is
            // the only nullable long. rvCheck is a rowversion that the database itself sets on
            // every insert and update.
            CreateTable(
                "dbo.AgingAnalysisFact",
                c => new
                    {
                        AgingAnalysisFactID = c.Long(nullable: false, identity: true),
                        AccessDate = c.DateTime(nullable: false),
                        EntityID = c.Long(nullable: false),
                        ClientID = c.Long(nullable: false),
                        ClientGroup = c.Long(nullable: false),
                        Responsible = c.Long(nullable: false),
                        MatterID = c.Long(nullable: false),
                        Acting = c.Long(),
                        ClientName = c.String(maxLength: 4000),
                        Over30 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Over60 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Over90 = c.Decimal(nullable: false, precision: 18, scale: 2),
                        rvCheck = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        dInserted = c.DateTime(nullable: false),
                        vInsertedBy = c.String(maxLength: 50),
                        dUpdated = c.DateTime(nullable: false),
                        vUpdatedBy = c.String(maxLength: 50),
                        inRowVersion = c.Int(nullable: false),
                    })
                .PrimaryKey(t => t.AgingAnalysisFactID);
            
        }
        
        public override void Down()
        {
            // Dropping the table discards every stored row, so rolling back loses that data.
            DropTable("dbo.AgingAnalysisFact");
        }
    }
}
