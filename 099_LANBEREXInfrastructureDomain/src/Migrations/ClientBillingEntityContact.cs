using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class ClientBillingEntityContact : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(ClientBillingEntityContact));
        
        string IMigrationMetadata.Id
        {
            get { return "201711082244026_ClientBillingEntityContact"; }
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
            AddColumn("dbo.Client", "BillingEntityContact", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "BillingEntityContact");
        }
    }
}
