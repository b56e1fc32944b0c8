/*
 * Loads deposit history for a journal and account pair and receives the deposit slips in a
 * BindingList.
 */
using System.ComponentModel;
using LANBEREX.SmartClient.Accounting.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IBankDepositHistoryView
    {
        void LoadData(long journalId, long accountId);
        void UpdateData(BindingList<FormattedDepositSlip> depositSlips);
    }
}
