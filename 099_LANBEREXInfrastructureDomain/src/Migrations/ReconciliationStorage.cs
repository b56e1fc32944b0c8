namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ReconciliationStorage : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.Reconciliation", "FileStorageID", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Reconciliation", "FileStorageID");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202004121139322_ReconciliationStorage"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(ReconciliationStorage));
    }
}
