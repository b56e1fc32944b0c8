/*
 * Migration that adds a non-nullable integer DefaultPaymentPlan column to Client. Down drops the
 * column and discards the stored values.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class payment_plan_on_client : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Client", "DefaultPaymentPlan", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Client", "DefaultPaymentPlan");
        }
    }
}
