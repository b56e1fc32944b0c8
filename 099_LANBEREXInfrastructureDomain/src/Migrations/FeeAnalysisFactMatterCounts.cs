/*
 * Migration that adds four non-nullable integer matter-count columns to the existing
 * dbo.FeeAnalysisFact table and removes them on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FeeAnalysisFactMatterCounts : DbMigration
    {
        public override void Up()
        {
            // These columns are non-nullable and have no default given, so existing rows still
            // need a value when the column is added.
            AddColumn("dbo.FeeAnalysisFact", "MattersActingOpened", c => c.Int(nullable: false));
            AddColumn("dbo.FeeAnalysisFact", "MattersActingClosed", c => c.Int(nullable: false));
            AddColumn("dbo.FeeAnalysisFact", "MattersResponsibleOpened", c => c.Int(nullable: false));
            AddColumn("dbo.FeeAnalysisFact", "MattersResponsibleClosed", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            // Down drops the columns in the reverse order of Up, undoing each addition.
            DropColumn("dbo.FeeAnalysisFact", "MattersResponsibleClosed");
            DropColumn("dbo.FeeAnalysisFact", "MattersResponsibleOpened");
            DropColumn("dbo.FeeAnalysisFact", "MattersActingClosed");
            DropColumn("dbo.FeeAnalysisFact", "MattersActingOpened");
        }
    }
}
