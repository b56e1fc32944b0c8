/*
 * Lifts the 4000-character limit on SafeCustodyHistory.Activity, and Down restores it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SafeCustodyHistoryActivityLength : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dbo.SafeCustodyHistory", "Activity", c => c.String());
        }
        
        public override void Down()
        {
            // Reverting fails if any stored Activity value is longer than 4000 characters.
            AlterColumn("dbo.SafeCustodyHistory", "Activity", c => c.String(maxLength: 4000));
        }
    }
}
