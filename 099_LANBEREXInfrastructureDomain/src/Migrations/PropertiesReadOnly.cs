/*
 * Adds a non-null IsReadOnly flag to Property, defaulting to false, then sets it on a fixed list
 * of rows; downgrade drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PropertiesReadOnly : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Property", "IsReadOnly", c => c.Boolean(nullable: false, defaultValue: false));
            // This must run after AddColumn, because the column must exist first; listed IDs with
            // no matching row are ignored.
            Sql("UPDATE dbo.Property SET IsReadOnly = 1 WHERE PropertyID in (1000, 1002, 2002, 2003, 8, 9, 10, 11, 12, 13)");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Property", "IsReadOnly");
        }
    }
}
