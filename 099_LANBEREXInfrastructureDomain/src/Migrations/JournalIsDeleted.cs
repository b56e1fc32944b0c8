/*
 * Adds a required IsDeleted flag to Journal, and Down drops it again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class JournalIsDeleted : DbMigration
    {
        public override void Up()
        {
            // The false default fills existing journal rows, so the non-nullable column can be
            // added.
            AddColumn("dbo.Journal", "IsDeleted", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Journal", "IsDeleted");
        }
    }
}
