namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddMFACodeFieldsInUser : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.User", "MFACode", c => c.String());
            AddColumn("dbo.User", "MFACodeCreatedOn", c => c.DateTime());
            AddColumn("dbo.User", "MFACodeFailCount", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.User", "MFACodeFailCount");
            DropColumn("dbo.User", "MFACodeCreatedOn");
            DropColumn("dbo.User", "MFACode");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202009100138314_AddMFACodeFieldsInUser"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddMFACodeFieldsInUser));
    }
}
