/*
 * Adds a posting period to dbo.AccountingDivision, and a post date and reversal fields to
 * dbo.WorkItemEntry. ReversesID points to another row of the same table through its EntryID.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ImmutableWIP : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingDivision", "PostingPeriod", c => c.DateTime());
            AddColumn("dbo.WorkItemEntry", "PostDate", c => c.DateTime());
            AddColumn("dbo.WorkItemEntry", "IsReversed", c => c.Boolean(nullable: false));
            AddColumn("dbo.WorkItemEntry", "ReversesID", c => c.Long());
            // The index on ReversesID is created before the self-referencing foreign key on that
            // column.
            CreateIndex("dbo.WorkItemEntry", "ReversesID");
            AddForeignKey("dbo.WorkItemEntry", "ReversesID", "dbo.WorkItemEntry", "EntryID");
        }
        
        public override void Down()
        {
            // The foreign key and index go first, because the ReversesID column cannot be dropped
            // while they still reference it.
            DropForeignKey("dbo.WorkItemEntry", "ReversesID", "dbo.WorkItemEntry");
            DropIndex("dbo.WorkItemEntry", new[] { "ReversesID" });
            DropColumn("dbo.WorkItemEntry", "ReversesID");
            DropColumn("dbo.WorkItemEntry", "IsReversed");
            DropColumn("dbo.WorkItemEntry", "PostDate");
            DropColumn("dbo.AccountingDivision", "PostingPeriod");
        }
    }
}
