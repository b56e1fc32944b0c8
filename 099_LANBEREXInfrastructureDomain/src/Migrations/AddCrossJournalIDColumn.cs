/*
 * On upgrade, adds a required 64-bit CrossJournalID column to the Transaction table; on downgrade,
 * drops that column again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddCrossJournalIDColumn : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Transaction", "CrossJournalID", c => c.Long(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Transaction", "CrossJournalID");
        }
    }
}
