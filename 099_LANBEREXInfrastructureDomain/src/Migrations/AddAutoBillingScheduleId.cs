/*
 * Adds an AutoBillingScheduleID column to dbo.Notification on Up and drops it again on Down.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddAutoBillingScheduleId : DbMigration
    {
        public override void Up()
        {
            // With no arguments, c.Long() gives a nullable column, so existing notifications get
            // NULL.
            AddColumn("dbo.Notification", "AutoBillingScheduleID", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Notification", "AutoBillingScheduleID");
        }
    }
}
