namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DashboardLayout : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(DashboardLayout));
        
        string IMigrationMetadata.Id
        {
            get { return "201706050051210_DashboardLayout"; }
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
            CreateTable(
                "dbo.DashboardLayout",
                c => new
                    {
                        LayoutID = c.Long(nullable: false, identity: true),
                        LayoutName = c.String(nullable: false, maxLength: 150),
                        LayoutExplain = c.String(nullable: false, maxLength: 150),
                        Layoutkey = c.String(),
                        TeamPath = c.String(),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        ModifiedDate = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        LastModified = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        DesktopGuid = c.Guid(),
                        IsDefault = c.Boolean(nullable: false),
                        ACLGuid = c.Guid(nullable: false),
                        CSSHidden = c.String(),
                    })
                .PrimaryKey(t => t.LayoutID)
                .ForeignKey("dbo.ResourceACL", t => t.ACLGuid)
                .Index(t => t.ACLGuid);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.DashboardLayout", "ACLGuid", "dbo.ResourceACL");
            DropIndex("dbo.DashboardLayout", new[] { "ACLGuid" });
            DropTable("dbo.DashboardLayout");
        }
    }
}
