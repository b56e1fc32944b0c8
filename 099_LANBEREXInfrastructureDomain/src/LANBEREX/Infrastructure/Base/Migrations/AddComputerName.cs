/*
 * Entity Framework migration that adds an optional ComputerName text column, up to 200 characters,
 * to the Note, Comment and TransactionSnapshot tables, and drops those columns again on rollback.
 */
namespace LANBEREX.Infrastructure.Base.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddComputerName : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Note", "ComputerName", c => c.String(maxLength: 200));
            AddColumn("dbo.Comment", "ComputerName", c => c.String(maxLength: 200));
            AddColumn("dbo.TransactionSnapshot", "ComputerName", c => c.String(maxLength: 200));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of the adds in Up.
            DropColumn("dbo.TransactionSnapshot", "ComputerName");
            DropColumn("dbo.Comment", "ComputerName");
            DropColumn("dbo.Note", "ComputerName");
        }
    }
}
