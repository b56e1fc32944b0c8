/*
 * Defines an Entity Framework 6 migration that adds the dbo.InterestRateBand table when applied
 * and drops it when rolled back.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InterestRateBand : DbMigration
    {
        public override void Up()
        {
            // Rate and MarginRate use precision 29 with scale 10, which leaves 19 digits before
            // the decimal point. RowVersion is a SQL Server rowversion that the database sets on
            // each write, and EF can use it for concurrency checks.
            CreateTable(
                "dbo.InterestRateBand",
                c => new
                    {
                        InterestRateBandID = c.Long(nullable: false, identity: true),
                        Rate = c.Decimal(nullable: false, precision: 29, scale: 10),
                        MarginRate = c.Decimal(nullable: false, precision: 29, scale: 10),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedBy = c.DateTime(nullable: false),
                        CreatedByUserName = c.String(maxLength: 50),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedByUserName = c.String(maxLength: 50),
                        ModifiedOn = c.DateTime(),
                        rowguid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.InterestRateBandID);
            
        }
        
        public override void Down()
        {
            // Dropping the table also discards all of its rows.
            DropTable("dbo.InterestRateBand");
        }
    }
}
