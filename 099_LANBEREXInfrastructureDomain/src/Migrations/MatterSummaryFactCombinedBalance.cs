using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class MatterSummaryFactCombinedBalance : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(MatterSummaryFactCombinedBalance));
        
        public override void Up()
        {
            AddColumn("dbo.MatterSummaryFact", "CombinedBalance", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "CombinedBalance");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202207271957225_MatterSummaryFactCombinedBalance"; }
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
