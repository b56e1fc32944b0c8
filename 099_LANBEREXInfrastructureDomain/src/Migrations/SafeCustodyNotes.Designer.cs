namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using LANBEREX.Infrastructure.Domain;
    using SelbeRa.BusinessCore.Resources;
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class SafeCustodyNotes : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SafeCustodyNotes));

        string IMigrationMetadata.Id
        {
            get { return "201605230635261_SafeCustodyNotes"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        public override void Up()
        {
            AddColumn("dbo.Document", "Notes", c => c.String());
            AddColumn("dbo.Document", "DocumentDate", c => c.DateTime());
            AddColumn("dbo.Document", "SentOutToID", c => c.Long());
            AddColumn("dbo.Document", "CheckInOn", c => c.DateTime());
            AddColumn("dbo.Document", "CheckInBy", c => c.Long());
            AddColumn("dbo.DocumentPacket", "Notes", c => c.String());
            CreateIndex("dbo.Document", "CheckInBy");
            AddForeignKey("dbo.Document", "CheckInBy", "dbo.Employee", "EmployeeID");
            Sql(@"IF NOT EXISTS (SELECT * FROM Property WHERE PropertyID = 31)
                        BEGIN
	                        INSERT INTO [Property]
			                           ([PropertyID],[PropertyTypeID],[PropertyName]
			                           ,[ParentPropertyID],[DataType],[IsLookUp],[PropertyDisplayName],[Description]
			                           ,[CreatedOn],[CreatedBy],[LastUpdatedOn],[LastUpdatedBy]
			                           ,[IsSystem],[WorkflowDefinitionID],[UniqueID])
		                         VALUES
			                           (31, 0, 'SafeCustodyPacketLocation'
			                           , null, 0, 1, 'Safe Custody Packet Location'
			                           , 'The safe custody packet location', GETDATE()
			                           , 'System', GETDATE(), 'System', 0, null, NEWID())
                        END");
            Sql("DELETE [MatterPropertyValue] where PropertyID in ('1001', '3001')");
            Sql("DELETE [ClientPropertyValue] where PropertyID in ('1001', '3001')");
            Sql("DELETE [PropertyValue] where PropertyID in ('1001', '3001')");
            Sql("DELETE [Property] where PropertyID in ('1001', '3001')");
            Sql(@"UPDATE d SET Notes = sch.Notes FROM [SafeCustodyHistory] sch
                        INNER JOIN (SELECT DocumentID, MAX(SafeCustodyHistoryID) SafeCustodyHistoryID 
			                        FROM [SafeCustodyHistory] 
			                        GROUP BY DocumentID) sc ON sc.SafeCustodyHistoryID = sch.SafeCustodyHistoryID
                        INNER JOIN [Document] d ON sc.DocumentID = d.DocumentID");
            Sql(@"UPDATE SafeCustodyHistory SET ActionType = 'Created' WHERE ActionType = 'Received'");
            Sql(@" UPDATE d SET CheckInBy = sch.EmployeeID, CheckInOn = sch.EventDate FROM [SafeCustodyHistory] sch
                            INNER JOIN (SELECT DocumentID, MAX(SafeCustodyHistoryID) SafeCustodyHistoryID 
			                            FROM [SafeCustodyHistory] 
			                            where ActionType = 'CheckedIn'
			                            GROUP BY DocumentID) sc ON sc.SafeCustodyHistoryID = sch.SafeCustodyHistoryID
                            INNER JOIN [Document] d ON sc.DocumentID = d.DocumentID");
        }

        public override void Down()
        {
            DropForeignKey("dbo.Document", "CheckInBy", "dbo.Employee");
            DropIndex("dbo.Document", new[] { "CheckInBy" });
            DropColumn("dbo.DocumentPacket", "Notes");
            DropColumn("dbo.Document", "CheckInBy");
            DropColumn("dbo.Document", "CheckInOn");
            DropColumn("dbo.Document", "SentOutToID");
            DropColumn("dbo.Document", "DocumentDate");
            DropColumn("dbo.Document", "Notes");
        }
    }
}
