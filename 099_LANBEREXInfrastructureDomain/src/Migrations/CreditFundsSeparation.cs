namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class CreditFundsSeparation : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.LedgerEntry", "SourceEntryType", c => c.Short(nullable: false));
            AddColumn("dbo.MatterSummaryFact", "CreditFunds", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.MatterSummaryFact", "CreditFunds");
            DropColumn("dbo.LedgerEntry", "SourceEntryType");
        }
    }
}
