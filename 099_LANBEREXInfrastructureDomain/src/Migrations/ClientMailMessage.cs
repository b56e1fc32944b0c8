/*
 * Migration that adds an optional MailMessage text column, up to 500 characters, to Client. Down
 * drops the column along with any stored text.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ClientMailMessage : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Client", "MailMessage", c => c.String(maxLength: 500));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "MailMessage");
        }
    }
}
