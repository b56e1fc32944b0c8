/*
 * Manages parent-child links between cases: reading all links, counting and listing a parent's
 * children, finding a child's parent by ID or descriptor, adding a link, and deleting a child's
 * link.
 */
using System.Collections;

using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    public interface IRelationshipMgmtSession
    {
        Hashtable GetAllParentChildRelationships();

        int GetChildCount(int parentCaseId);

        ArrayList GetChildIds(int parentId);

        int GetParentId(int childCaseId);

        int GetParentId(ICaseInfoDescriptor childCaseInfoDes);

        bool AddParentChildRelationship(int parentId, CaseInfo childCaseInfo);

        bool DeleteParentRelationship(int childCaseId);       
    }
}
