/*
 * Adds a nullable decimal ReconciledBalance column to dbo.DisbursementSet on upgrade and drops it
 * on downgrade.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ReconciledBalance : DbMigration
    {
        public override void Up()
        {
            // Existing rows get NULL, since the column is nullable.
            AddColumn("dbo.DisbursementSet", "ReconciledBalance", c => c.Decimal(precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            DropColumn("dbo.DisbursementSet", "ReconciledBalance");
        }
    }
}
