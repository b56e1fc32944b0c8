namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class CleanMoneyFormatMigration : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Rate", "RateLetter", c => c.String(maxLength: 10));
            AddColumn("dbo.Rate", "RateConveyance", c => c.String(maxLength: 10));
            AddColumn("dbo.Rate", "RateMorgageDocument", c => c.String(maxLength: 10));
            AddColumn("dbo.Rate", "TotalRateAmount", c => c.String(maxLength: 10));
            AddColumn("dbo.Rate", "ExchangeCharge", c => c.String(maxLength: 10));
            AddColumn("dbo.Rate", "PageCount", c => c.Int(nullable: false));
            AddColumn("dbo.Rate", "RateCertificate", c => c.String(maxLength: 10));
            AlterColumn("dbo.Rate", "Timestamp", c => c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"));
            AlterColumn("dbo.Rate", "TimeCreated", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Rate", "CreatedBy", c => c.String(maxLength: 50));
            AlterColumn("dbo.Rate", "TimeLastModified", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Rate", "LastModifiedBy", c => c.String(maxLength: 50));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Rate", "LastModifiedBy", c => c.String(nullable: false, maxLength: 50));
            AlterColumn("dbo.Rate", "TimeLastModified", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Rate", "CreatedBy", c => c.String(nullable: false, maxLength: 50));
            AlterColumn("dbo.Rate", "TimeCreated", c => c.DateTime(nullable: false));
            AlterColumn("dbo.Rate", "Timestamp", c => c.Binary(nullable: false, fixedLength: true, maxLength: 200, storeType: "rowversion"));
            DropColumn("dbo.Rate", "RateCertificate");
            DropColumn("dbo.Rate", "PageCount");
            DropColumn("dbo.Rate", "ExchangeCharge");
            DropColumn("dbo.Rate", "TotalRateAmount");
            DropColumn("dbo.Rate", "RateMorgageDocument");
            DropColumn("dbo.Rate", "RateConveyance");
            DropColumn("dbo.Rate", "RateLetter");
        }
    }
}
