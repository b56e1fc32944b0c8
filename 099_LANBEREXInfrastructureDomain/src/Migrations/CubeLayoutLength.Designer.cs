namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using LANBEREX.Infrastructure.Domain;
    using SelbeRa.BusinessCore.Resources;
    using System.CodeDom.Compiler;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CubeLayoutLength : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(CubeLayoutLength));

        string IMigrationMetadata.Id
        {
            get { return "201606070146451_CubeLayoutLength"; }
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
            AlterColumn("dbo.CubeLayout", "LayoutData", c => c.Binary());
        }
        
        public override void Down()
        {
        }
    }
}
