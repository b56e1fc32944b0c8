/*
 * Adds a Name text column of unlimited length to dbo.AutoText; Down drops it, so any names stored
 * there are lost on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AutoTextName : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AutoText", "Name", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.AutoText", "Name");
        }
    }
}
