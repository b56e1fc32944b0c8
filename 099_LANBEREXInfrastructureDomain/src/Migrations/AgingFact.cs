/*
 * Extends dbo.AgingAnalysisFact by eight columns as an Entity Framework 6 migration, and rollback
 * removes them again. Up adds a nullable long ID, three nullable department strings and four
 * required decimal amounts, and Down drops the same columns in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AgingFact : DbMigration
    {
        public override void Up()
        {
            // Existing rows get NULL in the new nullable ID and department columns.
            AddColumn("dbo.AgingAnalysisFact", "FeeEarnerID", c => c.Long());
            AddColumn("dbo.AgingAnalysisFact", "ResponsiblePersonDepartment", c => c.String());
            AddColumn("dbo.AgingAnalysisFact", "ActingPersonDepartment", c => c.String());
            AddColumn("dbo.AgingAnalysisFact", "FeeEarnerDepartment", c => c.String());
            // Precision 29 with scale 10 keeps ten digits after the decimal point and leaves 19
            // before it, the same for all four amount columns.
            AddColumn("dbo.AgingAnalysisFact", "AdjustedWIP", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.AgingAnalysisFact", "CostRecovery", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.AgingAnalysisFact", "AnticipatedDisbursement", c => c.Decimal(nullable: false, precision: 29, scale: 10));
            AddColumn("dbo.AgingAnalysisFact", "DebtorCredits", c => c.Decimal(nullable: false, precision: 29, scale: 10));
        }
        
        public override void Down()
        {
            // Each DropColumn mirrors an AddColumn in Up, so the two lists must change together.
            DropColumn("dbo.AgingAnalysisFact", "DebtorCredits");
            DropColumn("dbo.AgingAnalysisFact", "AnticipatedDisbursement");
            DropColumn("dbo.AgingAnalysisFact", "CostRecovery");
            DropColumn("dbo.AgingAnalysisFact", "AdjustedWIP");
            DropColumn("dbo.AgingAnalysisFact", "FeeEarnerDepartment");
            DropColumn("dbo.AgingAnalysisFact", "ActingPersonDepartment");
            DropColumn("dbo.AgingAnalysisFact", "ResponsiblePersonDepartment");
            DropColumn("dbo.AgingAnalysisFact", "FeeEarnerID");
        }
    }
}
