/*
 * Adds a non-nullable boolean CreditController column to the Employee table; Down drops it.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class creditController : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Employee", "CreditController", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            // Rolling back loses every employee's stored flag.
            DropColumn("dbo.Employee", "CreditController");
        }
    }
}
