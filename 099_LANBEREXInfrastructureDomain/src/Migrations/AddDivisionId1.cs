/*
 * Adds a nullable DivisionID column to disbursements, with no index or foreign key, and drops it
 * on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddDivisionId1 : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Disbursement", "DivisionID", c => c.Long());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Disbursement", "DivisionID");
        }
    }
}
