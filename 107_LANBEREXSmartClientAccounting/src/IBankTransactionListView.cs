/*
 * Lets a caller set the journal type context, where JournalType? allows null, and pass in a list
 * of formatted journals.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting
{
	public interface IBankTransactionListView
	{
	    void SetContextJournalType(JournalType? journalType);
        void OnUpdateLookUp(IList<FormattedJournal> journals);
	}
}
