/*
 * Extends the case management session with data-driven operations. Create and Update here hand
 * back the stored case through out parameters instead of updating a ref argument. Reads can return
 * raw bytes or be limited to chosen attributes, and can include deleted cases. Other members cover
 * child cases, paged summary queries, moving, re-referencing and merging cases, and archiving the
 * documents of closed cases.
 */
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;

namespace CMS.Business.Case
{
    public interface IDataDrivenCaseMgmtSession : ICaseMgmtSession
    {
        bool Create(ICaseInfo caseInfo, out ICaseInfo createdCaseInfo);

        bool Update(ICaseInfo caseInfo, out ICaseInfo modifiedCaseInfo);

        byte[] GetRawCaseByCaseID(int caseId);

        byte[] GetRawCaseByCaseID(int caseId, List<string> attributes);

        IDataDrivenCaseInfo GetCaseByCaseID(int caseId, List<string> attributes);

        IDataDrivenCaseInfo GetCaseByCaseID(int caseId, List<string> attributes, bool shallow, bool includeDeleted = false);

        bool CreateChild(int parentId, ref ICaseInfo childCaseInfo, IUserInfo userInfo);

        /// <summary>
        /// Returns the page of summaries between from and to, filtered by the query elements and
        /// ordered by the sort, with the collection's Total alongside.
        /// </summary>
        IPagedCollection<ICaseSummaryInfoDescriptor> GetSummaryCaseInfoDescriptors(string modelId,
            List<string> attributeModels,
            int from,
            int to,
            List<IDataDrivenQueryElement> queryElements,
            IDataDrivenQuerySort querySort);

        List<string> GetUniqueValues(IDataDrivenModel model, string attributeId);

        bool MoveCase(int caseId, int newClientId, bool isRereference, string nextReference);

        string GetNextReference(int caseId, int clientId, bool consumeReference);

        bool MergeCases(int sourceId, int destinationId);

        bool AnyCases(string modelId);

        bool MoveAllClosedCasesDocsToSecondaryArchive(string interval, string endTime = "");
    }
}
