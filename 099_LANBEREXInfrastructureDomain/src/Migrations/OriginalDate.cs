/*
 * Adds a required OriginalDate to Transaction and DisbursementSet, then copies each row's existing
 * date into it; Down drops both columns.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class OriginalDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Transaction", "OriginalDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.DisbursementSet", "OriginalDate", c => c.DateTime(nullable: false));
            // These updates run after both AddColumn calls because they need the new columns.
            // Transaction is bracketed because it is a reserved word in T-SQL.
            Sql("UPDATE dbo.[Transaction] SET OriginalDate = TransactionDate");
            Sql("UPDATE dbo.DisbursementSet SET OriginalDate = EntryDate");
        }
        
        public override void Down()
        {
            DropColumn("dbo.DisbursementSet", "OriginalDate");
            DropColumn("dbo.Transaction", "OriginalDate");
        }
    }
}
