using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AutoText : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AutoText));
        
        string IMigrationMetadata.Id
        {
            get { return "201710240141045_AutoText"; }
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
                "dbo.AutoText",
                c => new
                    {
                        AutoTextID = c.Long(nullable: false, identity: true),
                        AutoTextType = c.Short(nullable: false),
                        Text = c.String(),
                        IsDefault = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        Created = c.DateTime(nullable: false),
                        CreatedBy = c.String(maxLength: 50),
                        Modified = c.DateTime(nullable: false),
                        ModifiedBy = c.String(maxLength: 50),
                        AutoTextGuid = c.Guid(nullable: false),
                    })
                .PrimaryKey(t => t.AutoTextID);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.AutoText");
        }
    }
}
