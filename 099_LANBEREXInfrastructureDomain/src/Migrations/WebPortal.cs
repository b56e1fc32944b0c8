/*
 * Extends User with time zone, culture, email, API key, confirmation token and sign-in tracking
 * columns, and gives ResourceACLEntry an IsInherited flag; Down drops the same ten columns in
 * exact reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class WebPortal : DbMigration
    {
        public override void Up()
        {
            // String columns given no length become nullable nvarchar(max).
            AddColumn("dbo.User", "TimeZoneId", c => c.String());
            AddColumn("dbo.User", "ConfirmationToken", c => c.String());
            // This is the only required User column here; EF6 fills existing rows with 0 so the
            // NOT NULL add succeeds.
            AddColumn("dbo.User", "PasswordFailedAttempts", c => c.Int(nullable: false));
            // The three timestamps are nullable, so rows that never failed, logged in or changed a
            // password hold NULL.
            AddColumn("dbo.User", "LastPasswordFailureOn", c => c.DateTime());
            AddColumn("dbo.User", "LastLoggedInOn", c => c.DateTime());
            AddColumn("dbo.User", "LastPasswordChangedOn", c => c.DateTime());
            AddColumn("dbo.User", "CultureName", c => c.String());
            AddColumn("dbo.User", "ApiKey", c => c.String());
            AddColumn("dbo.User", "Email", c => c.String());
            AddColumn("dbo.ResourceACLEntry", "IsInherited", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ResourceACLEntry", "IsInherited");
            DropColumn("dbo.User", "Email");
            DropColumn("dbo.User", "ApiKey");
            DropColumn("dbo.User", "CultureName");
            DropColumn("dbo.User", "LastPasswordChangedOn");
            DropColumn("dbo.User", "LastLoggedInOn");
            DropColumn("dbo.User", "LastPasswordFailureOn");
            DropColumn("dbo.User", "PasswordFailedAttempts");
            DropColumn("dbo.User", "ConfirmationToken");
            DropColumn("dbo.User", "TimeZoneId");
        }
    }
}
