/*
 * Migration that adds a non-nullable Boolean HWIndemWindowOnClosing column to the Client table.
 * Down drops the column along with its stored values.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class add_window_on_closing : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Client", "HWIndemWindowOnClosing", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "HWIndemWindowOnClosing");
        }
    }
}
