namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class SecurityTemplate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SecurityTemplate));
        
        public override void Up()
        {
            CreateTable(
                "dbo.SecurityTemplateACLEntry",
                c => new
                    {
                        ACLEntryID = c.Long(nullable: false, identity: true),
                        ACLGuid = c.Guid(nullable: false),
                        SecurityGroupGuid = c.Guid(),
                        Pmsn = c.String(nullable: false, maxLength: 4000),
                        AllowDeny = c.Long(nullable: false),
                        Propogates = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EditSubtimestamp = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        CreatedSubtimestamp = c.DateTime(nullable: false),
                        Description = c.String(maxLength: 50),
                        Purpose = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ACLEntryID)
                .ForeignKey("dbo.SecurityTemplateACL", t => t.ACLGuid)
                .Index(t => t.ACLGuid);
            
            CreateTable(
                "dbo.SecurityTemplateACL",
                c => new
                    {
                        ACLGuid = c.Guid(nullable: false),
                        ACLName = c.String(nullable: false, maxLength: 4000),
                        ACLDescription = c.String(nullable: false, maxLength: 4000),
                        OwnerGuid = c.String(),
                        Propogates = c.Boolean(nullable: false),
                        Inheritable = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EditSubtimestamp = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        CreatedSubtimestamp = c.DateTime(nullable: false),
                        Description = c.String(maxLength: 50),
                        Purpose = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.ACLGuid);
            
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.SecurityTemplateACLEntry", "ACLGuid", "dbo.SecurityTemplateACL");
            DropIndex("dbo.SecurityTemplateACLEntry", new[] { "ACLGuid" });
            DropTable("dbo.SecurityTemplateACL");
            DropTable("dbo.SecurityTemplateACLEntry");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202208301016099_SecurityTemplate"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
