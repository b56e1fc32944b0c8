namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class addingTrustInterestColumns : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.MatterSummaryFact", "TrustInterestAccrued", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.MatterSummaryFact", "TrustInterestPaid", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "TrustInterestPaid");
            DropColumn("dbo.MatterSummaryFact", "TrustInterestAccrued");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202010221315416_addingTrustInterestColumns"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(addingTrustInterestColumns));
    }
}
