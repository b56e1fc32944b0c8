/*
 * Adds a DisbursementCategoryType column to dbo.DisbursementCategory on Up and drops it on Down.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DisbursementCategoryAddTypes : DbMigration
    {
        public override void Up()
        {
            // The column is a nullable string of at most 256 characters, so existing categories
            // get NULL.
            AddColumn("dbo.DisbursementCategory", "DisbursementCategoryType", c => c.String(maxLength: 256));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DisbursementCategory", "DisbursementCategoryType");
        }
    }
}
