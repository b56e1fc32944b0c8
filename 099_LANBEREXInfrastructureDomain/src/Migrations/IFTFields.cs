/*
 * Adds seven foreign-transfer columns to the Payment table on upgrade and removes the same seven
 * on downgrade.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IFTFields : DbMigration
    {
        public override void Up()
        {
            // Each String() column without a length maps to an unbounded, nullable text column
            // under the default SQL Server mapping.
            AddColumn("dbo.Payment", "ForeignBank", c => c.String());
            AddColumn("dbo.Payment", "ForeignCountry", c => c.String());
            AddColumn("dbo.Payment", "IFTReference", c => c.String());
            // Precision 29 with scale 10 leaves 19 digits before the decimal point, so
            // 9999999999999999999.9999999999 is the largest value that fits.
            AddColumn("dbo.Payment", "ForeignAmount", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Payment", "ExchangeRate", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Payment", "SWIFTCode", c => c.String());
            AddColumn("dbo.Payment", "ForeignCurrency", c => c.String());
        }
        
        public override void Down()
        {
            // The drop order differs from the add order, but each drop stands alone, and the
            // stored data is lost.
            DropColumn("dbo.Payment", "SWIFTCode");
            DropColumn("dbo.Payment", "ExchangeRate");
            DropColumn("dbo.Payment", "ForeignAmount");
            DropColumn("dbo.Payment", "IFTReference");
            DropColumn("dbo.Payment", "ForeignCountry");
            DropColumn("dbo.Payment", "ForeignBank");
            DropColumn("dbo.Payment", "ForeignCurrency");
        }
    }
}
