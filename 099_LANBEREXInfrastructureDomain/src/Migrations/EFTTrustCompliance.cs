using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class EFTTrustCompliance : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EFTTrustCompliance));
        
        string IMigrationMetadata.Id
        {
            get { return "201709090730506_EFTTrustCompliance"; }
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
            AddColumn("dbo.Account", "EFTNumberSequence", c => c.String(maxLength: 4000));
            AddColumn("dbo.Payment", "EFTNumber", c => c.String(maxLength: 4000));
            AddColumn("dbo.Payment", "EFTBankReference", c => c.String(maxLength: 4000));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Payment", "EFTBankReference");
            DropColumn("dbo.Payment", "EFTNumber");
            DropColumn("dbo.Account", "EFTNumberSequence");
        }
    }
}
