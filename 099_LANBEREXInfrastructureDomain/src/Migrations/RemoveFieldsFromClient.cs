/*
 * Migration that drops the TransactionLabel and Color columns from Client. Down adds them back as
 * optional strings, but their earlier values are not restored.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RemoveFieldsFromClient : DbMigration
    {
        public override void Up()
        {
            DropColumn("dbo.Client", "TransactionLabel");
            DropColumn("dbo.Client", "Color");
        }
        
        public override void Down()
        {
            AddColumn("dbo.Client", "Color", c => c.String(maxLength: 50));
            AddColumn("dbo.Client", "TransactionLabel", c => c.String(maxLength: 200));
        }
    }
}
