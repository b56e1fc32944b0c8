/*
 * Adds a nullable long WorkItemTagID column to dbo.WorkItemEntry with no foreign key, so the
 * schema doesn't check its values against dbo.WorkItemTag.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddWorkItemTagIDInWorkItemEntry : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.WorkItemEntry", "WorkItemTagID", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.WorkItemEntry", "WorkItemTagID");
        }
    }
}
