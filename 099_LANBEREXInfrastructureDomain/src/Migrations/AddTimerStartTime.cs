/*
 * Adds a nullable TimerStartTime date-time column to work item entries, leaving existing rows
 * null, and drops it on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddTimerStartTime : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.WorkItemEntry", "TimerStartTime", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.WorkItemEntry", "TimerStartTime");
        }
    }
}
