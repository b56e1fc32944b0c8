/*
 * Adds four columns to dbo.ChequeRequisition on Up: an optional billing stage ID and name, and an
 * optional disbursement category ID and name. Down drops them again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CRE3080_BillingStages : DbMigration
    {
        public override void Up()
        {
            // The ID columns are nullable longs and the name columns are nullable strings of up to
            // 255 characters, so existing requisitions need no values.
            AddColumn("dbo.ChequeRequisition", "BillingStageID", c => c.Long());
            AddColumn("dbo.ChequeRequisition", "BillingStageName", c => c.String(maxLength: 255));
            AddColumn("dbo.ChequeRequisition", "DisbursementCategoryID", c => c.Long());
            AddColumn("dbo.ChequeRequisition", "DisbursementCategoryName", c => c.String(maxLength: 255));
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up, and dropping them discards whatever
            // values they held.
            DropColumn("dbo.ChequeRequisition", "DisbursementCategoryName");
            DropColumn("dbo.ChequeRequisition", "DisbursementCategoryID");
            DropColumn("dbo.ChequeRequisition", "BillingStageName");
            DropColumn("dbo.ChequeRequisition", "BillingStageID");
        }
    }
}
