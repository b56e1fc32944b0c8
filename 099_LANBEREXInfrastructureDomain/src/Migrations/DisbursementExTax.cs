/*
 * Adds a non-null IsPostingIncTax bit column to dbo.Disbursement, and Down drops it again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class DisbursementExTax : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Disbursement", "IsPostingIncTax", c => c.Boolean(nullable: false, defaultValue: false));
            // Existing rows are set to 1 instead of the column default of 0, which then applies
            // only to rows inserted later.
            Sql("update dbo.disbursement set ispostinginctax=1");
        }
        
        public override void Down()
        {
            DropColumn("dbo.Disbursement", "IsPostingIncTax");
        }
    }
}
