/*
 * Adds a required decimal DisbursementUnbilledBalance column to MatterSummaryFact, and Down drops
 * it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class MatterSummaryUnbilledDisbursementBalance : DbMigration
    {
        public override void Up()
        {
            // Precision 29 with scale 10 allows up to 19 digits before the point and 10 after.
            AddColumn("dbo.MatterSummaryFact", "DisbursementUnbilledBalance", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "DisbursementUnbilledBalance");
        }
    }
}
