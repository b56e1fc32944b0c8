/*
 * Adds a nullable Guid column NotifySID to ScheduledJob; Down removes it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GroupScheduledJob : DbMigration
    {
        public override void Up()
        {
            // No nullable flag is given, so existing rows need no value and get null.
            AddColumn("dbo.ScheduledJob", "NotifySID", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ScheduledJob", "NotifySID");
        }
    }
}
