/*
 * Adds an IsActive flag to dbo.WorkItemTag on Up and drops it on Down.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class WorkItemTagAddColumnIsActive : DbMigration
    {
        public override void Up()
        {
            // The default is true, so every tag already in the table counts as active once the
            // non-null column exists.
            AddColumn("dbo.WorkItemTag", "IsActive", c => c.Boolean(nullable: false, defaultValue: true));
        }
        
        public override void Down()
        {
            DropColumn("dbo.WorkItemTag", "IsActive");
        }
    }
}
