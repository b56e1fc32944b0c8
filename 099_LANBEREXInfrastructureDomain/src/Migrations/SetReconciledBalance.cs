namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class SetReconciledBalance : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(SetReconciledBalance));
        
        string IMigrationMetadata.Id
        {
            get { return "201706081109004_SetReconciledBalance"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            Sql(@"update ds set ReconciledBalance=0
from [transaction] tx
	inner join DisbursementSet ds on ds.TransactionID = tx.TransactionID
	inner join (
		select le.DisbursementSetID, sum((case le.isdebit when 1 then 1 else -1 end)* le.amount) PaidReked
		from LedgerEntry le
			inner join (JournalEntry je 
				inner join [Transaction] tx on tx.TransactionID = je.TransactionID
				inner join JournalEntry je2 on je2.TransactionID = je.TransactionID and je2.ReconciliationID is not null
			) on je.JournalEntryID = le.JournalEntryID
		where le.DisbursementSetID is not null and tx.TransactionType <> 6
		group by le.DisbursementSetID
	) dsb on dsb.DisbursementSetID = ds.DisbursementSetID
where TotalAmount = PaidReked and ds.PaymentStatus=3 and ds.ReconciledBalance is null");
            Sql(@"update ds set ReconciledBalance=0
from [transaction] tx
	inner join DisbursementSet ds on ds.TransactionID = tx.TransactionID
	inner join JournalEntry je on je.TransactionID = tx.TransactionID
where je.ReconciliationID is not null and tx.TransactionType=2 and ds.ReconciledBalance is null");
        }
        
        public override void Down()
        {
        }
    }
}
