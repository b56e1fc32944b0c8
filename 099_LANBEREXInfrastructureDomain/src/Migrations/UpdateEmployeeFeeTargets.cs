using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class UpdateEmployeeFeeTargets : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(UpdateEmployeeFeeTargets));
        
        public override void Up()
        {
            AddColumn("dbo.Employee", "PerDayTargetUnits", c => c.String(maxLength: 100));
            AddColumn("dbo.Employee", "WeeklyTargetUnits", c => c.Int());
            AddColumn("dbo.Employee", "PerDayTargetAmount", c => c.String(maxLength: 100));
            AddColumn("dbo.Employee", "WeeklyTargetAmount", c => c.Decimal(precision: 29, scale: 10));
            AddColumn("dbo.Employee", "PerDayNonChargeableTargetUnits", c => c.String(maxLength: 100));
            AddColumn("dbo.Employee", "WeeklyNonChargeableTargetUnits", c => c.Int());
            AddColumn("dbo.Employee", "PerDayNonChargeableTargetAmount", c => c.String(maxLength: 100));
            AddColumn("dbo.Employee", "WeeklyNonChargeableTargetAmount", c => c.Decimal(precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Employee", "WeeklyNonChargeableTargetAmount");
            DropColumn("dbo.Employee", "PerDayNonChargeableTargetAmount");
            DropColumn("dbo.Employee", "WeeklyNonChargeableTargetUnits");
            DropColumn("dbo.Employee", "PerDayNonChargeableTargetUnits");
            DropColumn("dbo.Employee", "WeeklyTargetAmount");
            DropColumn("dbo.Employee", "PerDayTargetAmount");
            DropColumn("dbo.Employee", "WeeklyTargetUnits");
            DropColumn("dbo.Employee", "PerDayTargetUnits");
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202207211302250_UpdateEmployeeFeeTargets"; }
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
