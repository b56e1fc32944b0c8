/*
 * Adds a required Guid column TransactionUniqueID to the AccountingEntry table on upgrade.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AccountingEventUniqueID : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingEntry", "TransactionUniqueID", c => c.Guid(nullable: false));
        }
        
        public override void Down()
        {
            // Downgrading discards every value stored in this column.
            DropColumn("dbo.AccountingEntry", "TransactionUniqueID");
        }
    }
}
