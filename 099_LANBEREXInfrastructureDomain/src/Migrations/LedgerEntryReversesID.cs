/*
 * Adds a nullable ReversesID to LedgerEntry and backfills it for type 5 reversals; Down drops the
 * column again.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class LedgerEntryReversesID : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.LedgerEntry", "ReversesID", c => c.Long());
            // Here le belongs to the transaction that rvTx reverses and rvLe to rvTx itself, and
            // each matched rvLe gets le's ID. This only touches invoice-linked entries flagged
            // IsReversal on both sides; all other rows stay null.
            Sql(@"
                UPDATE rvLe set ReversesID = le.LedgerEntryID
                FROM LedgerEntry le
                    INNER JOIN JournalEntry je ON je.JournalEntryID = le.JournalEntryID
                    INNER JOIN [Transaction] rvTx ON je.TransactionID = rvTx.ReversesID
                    INNER JOIN JournalEntry rvJe ON rvje.TransactionID = rvTx.TransactionID
                    INNER JOIN LedgerEntry rvLe ON rvLe.JournalEntryID = rvJe.JournalEntryID
                WHERE rvTx.TransactionType = 5 --Invoices/Sales
                    AND le.InvoiceID is not null AND le.IsReversal = 1 
                    AND rvLe.InvoiceID is not null AND rvLe.IsReversal = 1");
        }

        public override void Down()
        {
            DropColumn("dbo.LedgerEntry", "ReversesID");
        }
    }
}
