/*
 * Adds a required TargetType column to InterestRateBand, and Down removes it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class InterestBandRateType : DbMigration
    {
        public override void Up()
        {
            // The value is stored as a 16-bit integer that cannot be null.
            AddColumn("dbo.InterestRateBand", "TargetType", c => c.Short(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.InterestRateBand", "TargetType");
        }
    }
}
