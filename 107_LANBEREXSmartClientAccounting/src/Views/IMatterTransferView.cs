/*
 * Contract for a view that moves amounts between matters. It loads a transaction, takes a journal
 * type, and receives journal and recent-matter lookups. It also gets view data with separate
 * source and target allocation lists.
 */
using System.Collections.Generic;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface IMatterTransferView
    {
        void LoadData(Transaction transaction);
        void SetJournalType(JournalType journalType);
        void UpdateLookUp(IList<FormattedJournal> journals, IList<FormattedMatter> recentMatters);
        void UpdateView(MatterTransferViewData viewData, IList<MatterAllocationTarget> sourceMatters, IList<MatterAllocationTarget> targetMatters);
        /// <summary>
        /// This is the only member that returns data: the attachment data, as a string.
        /// </summary>
        string GetAttachmentData();
    }
}
