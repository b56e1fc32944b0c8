namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class RenameMFAField : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            RenameColumn("dbo.User", "MFA", "MFAStatus");
        }
        
        public override void Down()
        {
            RenameColumn("dbo.User", "MFAStatus", "MFA");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202011240549563_RenameMFAField"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(RenameMFAField));
    }
}
