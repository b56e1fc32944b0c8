/*
 * Adds a nullable string column StorageID, with no length limit set, to the DisbursementSet table;
 * Down removes it again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DisbursementSetStorageID : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.DisbursementSet", "StorageID", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards every value stored in it.
            DropColumn("dbo.DisbursementSet", "StorageID");
        }
    }
}
