/*
 * Lodgement editor contract. CreateNew returns a Task, so callers can await it. The view receives
 * the lodgement and lookups of states, types and journals, and GetAttachments returns a string.
 */
using System.Threading.Tasks;
using LANBEREX.Accounting.Interface.Constants;
using LANBEREX.SmartClient.Accounting.BusinessEntities;
using System.Collections.Generic;
using SelbeRa.SmartClient.Accounting.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Accounting.Views
{
    public interface ILodgementEditView
    {
        Task CreateNew();
        void OnUpdateData(UILodgement lodgement);

        void OnUpdateLookUps(IList<LodgementStateInfo> states, IList<LodgementTypeInfo> types,
            IList<FormattedJournal> journals);
        string GetAttachments();
    }
}
