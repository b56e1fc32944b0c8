namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using LANBEREX.Infrastructure.Domain;
    using SelbeRa.BusinessCore.Resources;
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ClientMatterInvoiceTemplate : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ClientMatterInvoiceTemplate));

        string IMigrationMetadata.Id
        {
            get { return "201606230147093_ClientMatterInvoiceTemplate"; }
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
            AddColumn("dbo.AccountingMatter", "InvoiceTemplateID", c => c.Guid());
            AddColumn("dbo.Client", "InvoiceTemplateID", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "InvoiceTemplateID");
            DropColumn("dbo.AccountingMatter", "InvoiceTemplateID");
        }
    }
}
