/*
 * Adds an EFTPurposeCode string column to dbo.Payment, nullable and with no length limit; Down
 * removes it again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddEFTPurposeCode : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Payment", "EFTPurposeCode", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards any stored codes.
            DropColumn("dbo.Payment", "EFTPurposeCode");
        }
    }
}
