/*
 * Adds an email column and an OAuth flag to users, and removes both on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEmailIDAndOAuthEnabled : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.User", "EmailID", c => c.String());
            // This column is non-nullable, so existing user rows must receive a value when it is
            // added.
            AddColumn("dbo.User", "OAuthEnabled", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.User", "OAuthEnabled");
            DropColumn("dbo.User", "EmailID");
        }
    }
}
