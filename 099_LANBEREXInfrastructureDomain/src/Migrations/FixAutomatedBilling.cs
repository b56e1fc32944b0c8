namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.4.4")]
    public sealed class FixAutomatedBilling : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            AlterColumn("dbo.AutoBillingSchedule", "BillingScheduleName", c => c.String(maxLength: 500));
            AlterColumn("dbo.AutoBillingSchedule", "MatterType", c => c.String());
            AlterColumn("dbo.AutoBillingSchedule", "InvoiceTemplateID", c => c.String());
            DropColumn("dbo.AutoBillingSchedule", "Department");
            DropColumn("dbo.AutoBillingSchedule", "Timestamp");
            DropColumn("dbo.AutoBillingSchedule", "UniqueID");
            DropColumn("dbo.AutoBillingSchedule", "IsDeleted");
        }
        
        public override void Down()
        {
            AddColumn("dbo.AutoBillingSchedule", "IsDeleted", c => c.Boolean(nullable: false));
            AddColumn("dbo.AutoBillingSchedule", "UniqueID", c => c.Guid(nullable: false));
            AddColumn("dbo.AutoBillingSchedule", "Timestamp", c => c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"));
            AddColumn("dbo.AutoBillingSchedule", "Department", c => c.String(maxLength: 50));
            AlterColumn("dbo.AutoBillingSchedule", "InvoiceTemplateID", c => c.Long());
            AlterColumn("dbo.AutoBillingSchedule", "MatterType", c => c.String(maxLength: 100));
            AlterColumn("dbo.AutoBillingSchedule", "BillingScheduleName", c => c.String(maxLength: 100));
        }
        
        string IMigrationMetadata.Id
        {
            get { return "202301181224594_FixAutomatedBilling"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(FixAutomatedBilling));
    }
}
