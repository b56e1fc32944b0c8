/*
 * Contract for a bank deposit view whose one member receives the journal lookup list.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IPrepareBankDepositView
    {
        void UpdateLookUp(IList<FormattedJournal> journals);
    }
}
