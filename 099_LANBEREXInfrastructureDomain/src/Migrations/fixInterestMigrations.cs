namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class fixInterestMigrations : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateIndex("dbo.AccountingMatter", "TrustInterestLedger_LedgerID");
            AddForeignKey("dbo.AccountingMatter", "TrustInterestLedger_LedgerID", "dbo.Ledger", "LedgerID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.AccountingMatter", "TrustInterestLedger_LedgerID", "dbo.Ledger");
            DropIndex("dbo.AccountingMatter", new[] { "TrustInterestLedger_LedgerID" });
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202010160828435_fixInterestMigrations"; }
        }


        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly ResourceManager Resources = new ResourceManager(typeof(fixInterestMigrations));
    }
}
