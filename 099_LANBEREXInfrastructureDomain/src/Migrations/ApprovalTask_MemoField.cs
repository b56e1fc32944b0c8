/*
 * Adds a Memo text column to ApprovalTask, which Down removes again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ApprovalTask_MemoField : DbMigration
    {
        public override void Up()
        {
            // The column is nullable and has no maximum length, since neither is specified.
            AddColumn("dbo.ApprovalTask", "Memo", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ApprovalTask", "Memo");
        }
    }
}
