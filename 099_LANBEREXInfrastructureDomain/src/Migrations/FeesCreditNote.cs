/*
 * Adds a required decimal FeesCredited column to dbo.FeeAnalysisFact, precision 29 and scale 10,
 * leaving 29 − 10 = 19 digits before the point; Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class FeesCreditNote : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.FeeAnalysisFact", "FeesCredited", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.FeeAnalysisFact", "FeesCredited");
        }
    }
}
