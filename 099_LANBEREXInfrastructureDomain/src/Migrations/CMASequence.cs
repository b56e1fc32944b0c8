/*
 * Adds two nullable text columns to dbo.Journal. Up runs raw SQL that first checks sys.columns, so
 * a column that is already present is skipped instead of making the migration fail.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class CMASequence : DbMigration
    {
        public override void Up()
        {
            Sql(@"IF NOT EXISTS(select * from sys.columns where Name = N'CMAReceiptSequenceName' and Object_ID = Object_ID(N'[dbo].[Journal]'))
            BEGIN
	            ALTER TABLE [dbo].[Journal] ADD CMAReceiptSequenceName nvarchar(max) NULL
            END");
            Sql(@"IF NOT EXISTS(select * from sys.columns where Name = N'CMAPaymentSequenceName' and Object_ID = Object_ID(N'[dbo].[Journal]'))
            BEGIN
	            ALTER TABLE [dbo].[Journal] ADD CMAPaymentSequenceName nvarchar(max) NULL
            END");
        }
        
        public override void Down()
        {
            // Unlike Up, these drops have no existence check, so rollback expects both columns to
            // be present.
            DropColumn("dbo.Journal", "CMAPaymentSequenceName");
            DropColumn("dbo.Journal", "CMAReceiptSequenceName");
        }
    }
}
