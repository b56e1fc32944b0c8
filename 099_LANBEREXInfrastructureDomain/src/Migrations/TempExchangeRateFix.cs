namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public partial class TempExchangeRateFix : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Rate", "ImageTenRateAmount", c => c.String(maxLength: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Rate", "ImageTenRateAmount");
        }
    }
}
