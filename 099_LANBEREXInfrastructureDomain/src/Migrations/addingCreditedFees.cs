namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class addingCreditedFees : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.MatterSummaryFact", "FeesCredited", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "FeesCredited");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202003261217345_addingCreditedFees"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(addingCreditedFees));
    }
}
