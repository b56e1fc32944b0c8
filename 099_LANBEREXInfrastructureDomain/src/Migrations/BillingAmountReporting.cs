namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed partial class BillingAmountReporting : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.FeeAnalysisFact", "ChargeableBillingValue", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.FeeAnalysisFact", "ChargeableBillingUnits", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.FeeAnalysisFact", "BillableBillingValue", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.FeeAnalysisFact", "BillableBillingUnits", c => c.Long(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.FeeAnalysisFact", "BillableBillingUnits");
            DropColumn("dbo.FeeAnalysisFact", "BillableBillingValue");
            DropColumn("dbo.FeeAnalysisFact", "ChargeableBillingUnits");
            DropColumn("dbo.FeeAnalysisFact", "ChargeableBillingValue");
        }
    }
}
