/*
 * Adds an AttentionOf string column to dbo.Addresses on upgrade and removes it again on downgrade.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AttentionOf : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Addresses", "AttentionOf", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards every value stored in it.
            DropColumn("dbo.Addresses", "AttentionOf");
        }
    }
}
