/*
 * Links journal entries to divisions through a nullable DivisionID column, indexed and
 * foreign-keyed, and undoes this in reverse order on rollback.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddDivisionId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.JournalEntry", "DivisionID", c => c.Long());
            CreateIndex("dbo.JournalEntry", "DivisionID");
            AddForeignKey("dbo.JournalEntry", "DivisionID", "dbo.Division", "DivisionID");
        }
        
        public override void Down()
        {
            // The constraint must go before the column it depends on.
            DropForeignKey("dbo.JournalEntry", "DivisionID", "dbo.Division");
            DropIndex("dbo.JournalEntry", new[] { "DivisionID" });
            DropColumn("dbo.JournalEntry", "DivisionID");
        }
    }
}
