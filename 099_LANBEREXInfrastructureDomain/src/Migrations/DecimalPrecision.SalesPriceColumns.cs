/*
 * Widens three non-nullable price columns in the BD_Profit sales tables from decimal(19,4) to
 * decimal(29,10) as an Entity Framework migration. Down restores the old type, undoing the columns
 * in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    public sealed partial class DecimalPrecision : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            // Going from 19 to 29 digits adds four integer digits (15 to 19) and six fractional
            // digits (4 to 10).
            AlterColumn("BD_Profit.Sales", "price", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("BD_Profit.SalesRow", "price", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AlterColumn("BD_Profit.SalesRow", "purchasePrice", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            // decimal(19,4) holds at most 15 integer and four fractional digits, so wider stored
            // values won't fit unchanged.
            AlterColumn("BD_Profit.SalesRow", "purchasePrice", c => c.Decimal(nullable: false, precision: 19, scale: 4));
            AlterColumn("BD_Profit.SalesRow", "price", c => c.Decimal(nullable: false, precision: 19, scale: 4));
            AlterColumn("BD_Profit.Sales", "price", c => c.Decimal(nullable: false, precision: 19, scale: 4));
        }
    }
}
