namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class DiscountIDToAccountingMatters : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingMatter", "DiscountID", c => c.Long());
            CreateIndex("dbo.AccountingMatter", "DiscountID");
            AddForeignKey("dbo.AccountingMatter", "DiscountID", "dbo.Discount", "DiscountID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.AccountingMatter", "DiscountID", "dbo.Discount");
            DropIndex("dbo.AccountingMatter", new[] { "DiscountID" });
            DropColumn("dbo.AccountingMatter", "DiscountID");
        }

        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202204221310579_DiscountIDToAccountingMatters"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(DiscountIDToAccountingMatters));
    }
}
