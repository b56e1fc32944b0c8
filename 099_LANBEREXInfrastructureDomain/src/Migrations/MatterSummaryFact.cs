/*
 * Adds a required TrustInterest decimal column to MatterSummaryFact, and Down removes it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MatterSummaryFact : DbMigration
    {
        public override void Up()
        {
            // Precision 29 with scale 10 leaves 19 digits before the decimal point and 10 after
            // it.
            AddColumn("dbo.MatterSummaryFact", "TrustInterest", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "TrustInterest");
        }
    }
}
