/*
 * Adds a nullable AccountID to LedgerEntry, with an index and a foreign key to Account. It then
 * fills that column from existing journal, transaction and payment rows in one batch of SQL
 * updates. Down removes the foreign key, the index and the column in reverse order.
 */
namespace LANBEREX.Infrastructure.Domain.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class LedgerEntryAccountID : DbMigration
    {
        public override void Up()
        {
            // The column is nullable so existing ledger rows stay valid until the backfill below
            // sets them; rows that no statement matches keep null.
            AddColumn("dbo.LedgerEntry", "AccountID", c => c.Long());
            CreateIndex("dbo.LedgerEntry", "AccountID");
            // The foreign key exists before the backfill runs, so any account ID the updates copy
            // must already be present in Account.
            AddForeignKey("dbo.LedgerEntry", "AccountID", "dbo.Account", "AccountID");
            // The updates run in order, and later ones can overwrite earlier ones. For trust
            // transactions, the first two copy the account from the other side of the same
            // transaction: the credit entry for payments and the debit entry for receipts. They
            // skip rows that already match. Transfers take the account stored on the transaction
            // itself, ignoring null and zero. The unbanked-funds update has no match check, so for
            // a non-reversing receipt with a payment account, the payment's account replaces the
            // one the receipts step wrote. Reversals follow ReversesID to the original receipt and
            // take its payment's account.
            Sql(@"
                -- Payments
                update le set AccountID = je.AccountID
                from LedgerEntry le 
	                inner join JournalEntry leJe on leJe.JournalEntryID = le.JournalEntryID
	                inner join [Transaction] tx on tx.TransactionID = leJe.TransactionID
	                inner join JournalEntry je on je.TransactionID = tx.TransactionID
	                inner join Journal jn on jn.JournalID = tx.JournalID
                where jn.JournalType = 1 -- Trust
	                and tx.TransactionType = 2 -- Payment
	                and je.IsDebit = 0
                    and isnull(le.AccountID, 0) <> je.AccountID

                -- Receipts
                update le set AccountID = je.AccountID
                from LedgerEntry le 
	                inner join JournalEntry leJe on leJe.JournalEntryID = le.JournalEntryID
	                inner join [Transaction] tx on tx.TransactionID = leJe.TransactionID
	                inner join JournalEntry je on je.TransactionID = tx.TransactionID
	                inner join Journal jn on jn.JournalID = tx.JournalID
                where jn.JournalType = 1 -- Trust
	                and tx.TransactionType = 1 -- Receipts
	                and je.IsDebit = 1
                    and isnull(le.AccountID, 0) <> je.AccountID

                -- Ledger Transfers (for the ones created after redmine 8945)
                update le set AccountID = tx.AccountID
                from LedgerEntry le 
	                inner join [Transaction] tx on tx.TransactionID = le.TransactionID
                where tx.AccountID is not null
	                and tx.AccountID <> 0
                    and isnull(le.AccountID, 0) <> tx.AccountID

                -- Unbanked Funds
                update le set AccountID = p.AccountID
                from LedgerEntry le 
	                inner join JournalEntry leJe on leJe.JournalEntryID = le.JournalEntryID
	                inner join [Transaction] tx on tx.TransactionID = leJe.TransactionID
	                inner join JournalEntry je on je.TransactionID = tx.TransactionID
	                inner join Journal jn on jn.JournalID = tx.JournalID
	                inner join Payment p on p.PaymentID = tx.PaymentID
                where jn.JournalType = 1 -- Trust
	                and tx.TransactionType = 1 -- Receipts
	                and je.IsDebit = 1
	                and p.AccountID is not null
					and tx.ReversesID is null

				-- Unbanked Funds Reversals
                update le set AccountID = p.AccountID
                from LedgerEntry le 
	                inner join JournalEntry leJe on leJe.JournalEntryID = le.JournalEntryID
	                inner join [Transaction] reversal on reversal.TransactionID = leJe.TransactionID
	                inner join [Transaction] reversed on reversed.TransactionID = reversal.ReversesID
	                inner join JournalEntry je on je.TransactionID = reversed.TransactionID
	                inner join Journal jn on jn.JournalID = reversed.JournalID
	                inner join Payment p on p.PaymentID = reversed.PaymentID
                where jn.JournalType = 1 -- Trust
	                and reversed.TransactionType = 1 -- Receipts
	                and je.IsDebit = 1
	                and p.AccountID is not null

               -- TODO: Remove the AccountId from the system
               -- IF EXISTS(select * from sys.columns where Name = N'AccountID' and Object_ID = Object_ID(N'[dbo].[Transaction]'))
               -- BEGIN
	            --    EXEC('ALTER TABLE [dbo].[Transaction] DROP COLUMN AccountID')
               -- END
                GO
            ");
        }
        
        /// <summary>
        /// Undoes Up in reverse. The foreign key and index depend on the column, so they go first,
        /// and the column, with its backfilled values, goes last.
        /// </summary>
        public override void Down()
        {
            DropForeignKey("dbo.LedgerEntry", "AccountID", "dbo.Account");
            DropIndex("dbo.LedgerEntry", new[] { "AccountID" });
            DropColumn("dbo.LedgerEntry", "AccountID");
        }
    }
}
