/*
 * Adds a nullable StorageID string column of up to 128 characters to ChequeRequisition; Down drops
 * it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Storage : DbMigration
    {
        public override void Up()
        {
            // Nullable by default, so existing rows keep null.
            AddColumn("dbo.ChequeRequisition", "StorageID", c => c.String(maxLength: 128));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ChequeRequisition", "StorageID");
        }
    }
}
