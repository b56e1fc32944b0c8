using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace LANBEREX.Infrastructure.Domain.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class Merge : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Merge));
        
        string IMigrationMetadata.Id
        {
            get { return "201711011206205_Merge"; }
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
            CreateIndex("dbo.UnallocatedEntry", "TransactionID");
            AddForeignKey("dbo.UnallocatedEntry", "TransactionID", "dbo.Transaction", "TransactionID");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.UnallocatedEntry", "TransactionID", "dbo.Transaction");
            DropIndex("dbo.UnallocatedEntry", new[] { "TransactionID" });
        }
    }
}
