namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.4.4")]
    public sealed class EntityBankDetails : DbMigration, System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(EntityBankDetails));
        
        public override void Up()
        {
            this.AddColumn("dbo.Entity", "BSBCode", c => c.String(maxLength: 200));
            this.AddColumn("dbo.Entity", "AccountNumber", c => c.String(maxLength: 200));
            this.AddColumn("dbo.Entity", "AccountName", c => c.String(maxLength: 100));
            this.AddColumn("dbo.Entity", "FinancialInstitution", c => c.String(maxLength: 100));
            this.AddColumn("dbo.Entity", "PreferredPaymentMethod", c => c.Long());
        }
        
        public override void Down()
        {
            this.DropColumn("dbo.Entity", "PreferredPaymentMethod");
            this.DropColumn("dbo.Entity", "FinancialInstitution");
            this.DropColumn("dbo.Entity", "AccountName");
            this.DropColumn("dbo.Entity", "AccountNumber");
            this.DropColumn("dbo.Entity", "BSBCode");
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "202210201055548_EntityBankDetails"; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return ((global::System.Resources.ResourceManager)(Resources)).GetString("Target"); }
        }
    }
}
