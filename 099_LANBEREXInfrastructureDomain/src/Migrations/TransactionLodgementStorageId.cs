/*
 * Gives dbo.Disbursement and dbo.Transaction a new nullable StorageID string column and renames
 * dbo.Lodgement's DocumentStorageID to StorageID; Down reverses both.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TransactionLodgementStorageId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Disbursement", "StorageID", c => c.String());
            AddColumn("dbo.Transaction", "StorageID", c => c.String());
            // Renaming instead of dropping and re-adding keeps existing Lodgement values.
            RenameColumn("dbo.Lodgement", "DocumentStorageID", "StorageID");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Transaction", "StorageID");
            RenameColumn("dbo.Lodgement", "StorageID", "DocumentStorageID");
            DropColumn("dbo.Disbursement", "StorageID");
        }
    }
}
