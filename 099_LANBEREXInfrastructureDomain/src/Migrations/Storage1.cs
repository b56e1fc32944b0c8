/*
 * Creates the LocalStorage table and adds a StorageID column to Employee on upgrade, and Down
 * removes both in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Storage1 : DbMigration
    {
        public override void Up()
        {
            // SyncTimeStampClient is a rowversion that the database sets on every insert and
            // update, while TimeStamp is a plain nullable binary column.
            CreateTable(
                "dbo.LocalStorage",
                c => new
                    {
                        StorageID = c.Long(nullable: false, identity: true),
                        systemID = c.String(),
                        TimeStamp = c.Binary(),
                        SyncTimeStampClient = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        createdDateTime = c.DateTime(nullable: false),
                        createdBy = c.String(maxLength: 50),
                        lastSavedDateTime = c.DateTime(nullable: false),
                        lastSavedBy = c.String(maxLength: 50),
                        isDeleted = c.Boolean(nullable: false),
                        employeeSID = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.StorageID);
            
            // Employee.StorageID is a nullable string with no length limit and no foreign key to
            // LocalStorage.
            AddColumn("dbo.Employee", "StorageID", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Employee", "StorageID");
            DropTable("dbo.LocalStorage");
        }
    }
}
