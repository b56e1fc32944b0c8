/*
 * Adds a required IsSplit flag to LedgerEntry when applied and drops it when reverted.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddIsSplitToLedgerEntry : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.LedgerEntry", "IsSplit", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Rolling back discards every stored flag value.
            DropColumn("dbo.LedgerEntry", "IsSplit");
        }
    }
}
