namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using LANBEREX.Infrastructure.Domain;
    using SelbeRa.BusinessCore.Resources;
    using System.CodeDom.Compiler;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AccountBudgetSet_2 : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AccountBudgetSet_2));

        string IMigrationMetadata.Id
        {
            get { return "201605120158177_AccountBudgetSet_2"; }
        }

        string IMigrationMetadata.Source
        {
            get { return null; }
        }

        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            this.DropColumn("dbo.AccountBudgetSet", "PeriodYearStart");
        }
        
        public override void Down()
        {
            this.AddColumn("dbo.AccountBudgetSet", "PeriodYearStart", c => c.Long(nullable: false));
        }
    }
}
