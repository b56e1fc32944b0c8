namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AddHistoricToFeeAnalysisAndMatterSummaryFacts : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.FeeAnalysisFact", "Historic", c => c.Boolean());
            AddColumn("dbo.MatterSummaryFact", "Historic", c => c.Boolean());
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "Historic");
            DropColumn("dbo.FeeAnalysisFact", "Historic");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202009241127330_AddHistoricToFeeAnalysisAndMatterSummaryFacts"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(AddHistoricToFeeAnalysisAndMatterSummaryFacts));
    }
}
