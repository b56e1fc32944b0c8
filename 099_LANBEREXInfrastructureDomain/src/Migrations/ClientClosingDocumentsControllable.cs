/*
 * Migration that adds a non-nullable Boolean ClientClosingDocumentsControllable column to the
 * Client table. On rollback the column is dropped, and its stored values are lost with it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ClientClosingDocumentsControllable : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Client", "ClientClosingDocumentsControllable", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "ClientClosingDocumentsControllable");
        }
    }
}
