/*
 * Adds a non-nullable SetsDates boolean column to AccountingEvent, and Down removes it again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddSetsDatesFieldToAccountingEvents : DbMigration
    {
        public override void Up()
        {
            // Because the column is non-nullable, existing rows need a value once it exists.
            AddColumn("dbo.AccountingEvent", "SetsDates", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.AccountingEvent", "SetsDates");
        }
    }
}
