/*
 * Adds a non-null money column TotalBilled to MatterSummaryFact; Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TotalBilled : DbMigration
    {
        public override void Up()
        {
            // The explicit storeType sets the column's SQL type to money instead of a plain
            // decimal.
            AddColumn("dbo.MatterSummaryFact", "TotalBilled", c => c.Decimal(nullable: false, precision: 29, scale: 10, storeType: "money"));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "TotalBilled");
        }
    }
}
