/*
 * Adds a RequestedBy text column to ApprovalTask, and Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddingRequestedByToApprovalTask : DbMigration
    {
        public override void Up()
        {
            // No length or nullability is given, so the column is nullable with no length limit.
            AddColumn("dbo.ApprovalTask", "RequestedBy", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ApprovalTask", "RequestedBy");
        }
    }
}
