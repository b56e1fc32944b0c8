/*
 * Adds a nullable StorageID string column with no length limit to dbo.Document. Existing documents
 * get NULL, and Down drops the column along with its data.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SafeCustodyStorage : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Document", "StorageID", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Document", "StorageID");
        }
    }
}
