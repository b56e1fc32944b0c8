/*
 * Adds a required ReallocateFees boolean column to Employee, and Down removes it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CRE4062_ReallocateFees : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Employee", "ReallocateFees", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Dropping the column discards each employee's stored setting.
            DropColumn("dbo.Employee", "ReallocateFees");
        }
    }
}
