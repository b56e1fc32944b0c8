/*
 * Adds a nullable TargetDisbursementID column to dbo.ChequeRequisition, indexes it and makes it a
 * foreign key to dbo.Disbursement.DisbursementID; Down reverses these steps.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class ADChequeRequisition : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.ChequeRequisition", "TargetDisbursementID", c => c.Long());
            CreateIndex("dbo.ChequeRequisition", "TargetDisbursementID");
            AddForeignKey("dbo.ChequeRequisition", "TargetDisbursementID", "dbo.Disbursement", "DisbursementID");
        }
        
        public override void Down()
        {
            // The constraint goes first because the index and the column can't be dropped while
            // the foreign key still depends on them.
            DropForeignKey("dbo.ChequeRequisition", "TargetDisbursementID", "dbo.Disbursement");
            DropIndex("dbo.ChequeRequisition", new[] { "TargetDisbursementID" });
            DropColumn("dbo.ChequeRequisition", "TargetDisbursementID");
        }
    }
}
