namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddMFAFieldsInUser : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.User", "MFA", c => c.Int(nullable: false));
            AddColumn("dbo.User", "MFAEmail", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.User", "MFAEmail");
            DropColumn("dbo.User", "MFA");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202009090629588_AddMFAFieldsInUser"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddMFAFieldsInUser));
    }
}
