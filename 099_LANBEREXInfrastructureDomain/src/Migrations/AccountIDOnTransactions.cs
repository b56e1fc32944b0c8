using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class AccountIDOnTransactions : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(AccountIDOnTransactions));
        
        string IMigrationMetadata.Id
        {
            get { return "201711070039097_AccountIDOnTransactions"; }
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
            AddColumn("dbo.Transaction", "AccountID", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Transaction", "AccountID");
        }
    }
}
