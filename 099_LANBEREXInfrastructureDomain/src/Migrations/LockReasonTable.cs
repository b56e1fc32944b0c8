/*
 * Migration that creates the LockReason table. Each row holds a required reason of up to 200
 * characters, plus an identity key, a rowversion, audit columns and a row GUID. Down drops the
 * whole table and every row in it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class LockReasonTable : DbMigration
    {
        public override void Up()
        {
            // CreatedBy and LastModifiedBy are nullable here. Reason, both times and RowGuid are
            // required.
            CreateTable(
                "dbo.LockReason",
                c => new
                    {
                        LockReasonID = c.Long(nullable: false, identity: true),
                        Reason = c.String(nullable: false, maxLength: 200),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.LockReasonID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.LockReason");
        }
    }
}
