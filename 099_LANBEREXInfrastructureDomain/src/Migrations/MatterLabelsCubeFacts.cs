using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class MatterLabelsCubeFacts : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MatterLabelsCubeFacts));
        
        public override void Up()
        {
            AddColumn("dbo.FeeAnalysisFact", "MatterLabelIDs", c => c.String());
            AddColumn("dbo.MatterSummaryFact", "MatterLabelIDs", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "MatterLabelIDs");
            DropColumn("dbo.FeeAnalysisFact", "MatterLabelIDs");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202208041441564_MatterLabelsCubeFacts"; }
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
