/*
 * Adds the EmailNotificationRecipients column to dbo.AccountingMatter and drops it again on
 * rollback; the designer half supplies the Id and Target model.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    public sealed partial class AddEmailNotificationRecipients : DbMigration
    {
        public override void Up()
        {
            // Variable-length text of at most 255 characters, and existing rows start as NULL.
            AddColumn("dbo.AccountingMatter", "EmailNotificationRecipients", c => c.String(maxLength: 255, fixedLength: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.AccountingMatter", "EmailNotificationRecipients");
        }
    }
}
