/*
 * Entity Framework migration that creates the UsageLog table and removes it on rollback. The table
 * holds machine, version, browser, operating system, memory, disk, speed and audit details, keyed
 * by an identity UsageLogID. Up builds the whole table in one CreateTable call, and Down simply
 * drops it.
 */
namespace LANBEREX.Infrastructure.Base.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class UsageLog : DbMigration
    {
        public override void Up()
        {
            // Most measurement columns, such as memory, disk, speed and duration, are short
            // nullable strings rather than numbers. LoginTime and LogTimeStamp use the SQL date
            // store type, so no time of day is kept. Timestamp is a rowversion column that the
            // database fills itself.
            CreateTable(
                "dbo.UsageLog",
                c => new
                    {
                        UsageLogID = c.Long(nullable: false, identity: true),
                        MachineName = c.String(nullable: false, maxLength: 200),
                        LoginTime = c.DateTime(nullable: false, storeType: "date"),
                        VersionNumber = c.String(maxLength: 20),
                        Category = c.String(maxLength: 500),
                        Action = c.String(maxLength: 500),
                        Misc = c.String(maxLength: 3000),
                        Duration = c.String(maxLength: 20),
                        AutoMonitorCount = c.String(maxLength: 10),
                        InternetExplorerVersion = c.String(maxLength: 20),
                        LogTimeStamp = c.DateTime(nullable: false, storeType: "date"),
                        InternetExplorerCompatibilityMode = c.String(maxLength: 20),
                        OperatingSystemEdition = c.String(maxLength: 200),
                        OperatingSystemVersion = c.String(maxLength: 20),
                        AvailableMemory = c.String(maxLength: 10),
                        AvailableDisk = c.String(maxLength: 10),
                        ProcessingSpeed = c.String(maxLength: 10),
                        TotalMemory = c.String(maxLength: 10),
                        TotalDisk = c.String(maxLength: 10),
                        NetworkConnectionSpeed = c.String(maxLength: 10),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"),
                        TimeCreated = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        TimeLastModified = c.DateTime(nullable: false),
                        LastModifiedBy = c.String(maxLength: 50),
                        RowGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.UsageLogID);
        }
        
        public override void Down()
        {
            // Dropping the table discards every logged row, so reverting this migration loses the
            // data.
            DropTable("dbo.UsageLog");
        }
    }
}
