/*
 * Adds the NotifySID column to ChequeRequisition on upgrade and removes it on downgrade.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ChequeRequisitionApproval : DbMigration
    {
        public override void Up()
        {
            // No nullable argument is given, so the column allows null and existing rows need no
            // default.
            AddColumn("dbo.ChequeRequisition", "NotifySID", c => c.Guid());
        }
        
        public override void Down()
        {
            DropColumn("dbo.ChequeRequisition", "NotifySID");
        }
    }
}
