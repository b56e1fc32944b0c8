namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class InitialCreate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(InitialCreate));
        
        string IMigrationMetadata.Id
        {
            get { return "201411170929585_InitialCreate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null ?? Resources.GetString("Source"); }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.AuditLog",
                c => new
                    {
                        AuditLogID = c.Long(nullable: false, identity: true),
                        ContextType = c.String(nullable: false, maxLength: 4000),
                        Operation = c.String(nullable: false, maxLength: 4000),
                        Details = c.String(maxLength: 4000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FromObject = c.String(nullable: false, maxLength: 50),
                        FromDate = c.DateTime(nullable: false),
                        ChangeDetailsXml = c.String(nullable: false, maxLength: 50),
                        UpdateDate = c.DateTime(nullable: false),
                        SvrRowId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.AuditLogID);
            
            CreateTable(
                "dbo.AzureSearchWorker",
                c => new
                    {
                        AzureSearchWorkerID = c.Long(nullable: false, identity: true),
                        ActiveBlobFilePath = c.String(nullable: false, maxLength: 4000),
                        AzureSearchLetter = c.String(nullable: false, maxLength: 50),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        FromObject = c.String(nullable: false, maxLength: 50),
                        FromDate = c.DateTime(nullable: false),
                        UpdateDate = c.DateTime(nullable: false),
                        SvrRowId = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.AzureSearchWorkerID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.AzureSearchWorker");
            DropTable("dbo.AuditLog");
        }
    }
}
