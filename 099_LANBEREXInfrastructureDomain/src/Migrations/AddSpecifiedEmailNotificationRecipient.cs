/*
 * Adds a nullable long SpecifiedEmailRecipientEntityID column to dbo.AccountingMatter, so existing
 * rows get NULL, and Down drops the column with its data.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddSpecifiedEmailNotificationRecipient : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.AccountingMatter", "SpecifiedEmailRecipientEntityID", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.AccountingMatter", "SpecifiedEmailRecipientEntityID");
        }
    }
}
