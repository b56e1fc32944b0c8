/*
 * Backfills the matter opened and closed counters on FeeAnalysisFact with one SQL update. Down
 * makes no change, so rolling back leaves the written values in place.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class PopulateCubeMatterCount : DbMigration
    {
        public override void Up()
        {
            // Each statement matches fact rows to matters by MatterID and to the employee linked
            // through EmployeeMatter: association type 13 for the Responsible pair and 15 for the
            // Acting pair. A counter becomes 1 only when the fact's Date equals that property's
            // date with the time stripped, so 14:30 on a day matches only the row for that day. A
            // missing property gives NULL, which yields 0. Fact rows with no linked employee are
            // left untouched.
            Sql(@"
update ff set
	MattersResponsibleOpened = (case when DATEADD(dd, DATEDIFF(dd, 0, mt.Instr), 0) = ff.Date then 1 else 0 end),
	MattersResponsibleClosed = (case when DATEADD(dd, DATEDIFF(dd, 0, mt.Compl), 0) = ff.Date then 1 else 0 end)
from FeeAnalysisFact ff
	inner join (
		select mt.MatterID, actem.EmployeeID, instr.DateTimeValue Instr, compl.DateTimeValue Compl
		from Matter mt
			left join MatterPropertyValue instr on instr.MatterID = mt.MatterID and instr.PropertyID = 11
			left join MatterPropertyValue compl on compl.MatterID = mt.MatterID and compl.PropertyID = 13
			inner join EmployeeMatter actem on actem.MatterID = mt.MatterID and actem.AssociationTypeID = 13
	) mt on mt.MatterID = ff.MatterID and ff.FeeEarnerID = mt.EmployeeID

update ff set
	MattersActingOpened = (case when DATEADD(dd, DATEDIFF(dd, 0, mt.Instr), 0) = ff.Date then 1 else 0 end),
	MattersActingClosed = (case when DATEADD(dd, DATEDIFF(dd, 0, mt.Compl), 0) = ff.Date then 1 else 0 end)
from FeeAnalysisFact ff
	inner join (
		select mt.MatterID, actem.EmployeeID, instr.DateTimeValue Instr, compl.DateTimeValue Compl
		from Matter mt
			left join MatterPropertyValue instr on instr.MatterID = mt.MatterID and instr.PropertyID = 11
			left join MatterPropertyValue compl on compl.MatterID = mt.MatterID and compl.PropertyID = 13
			inner join EmployeeMatter actem on actem.MatterID = mt.MatterID and actem.AssociationTypeID = 15
	) mt on mt.MatterID = ff.MatterID and ff.FeeEarnerID = mt.EmployeeID
");
        }
        
        public override void Down()
        {
        }
    }
}
