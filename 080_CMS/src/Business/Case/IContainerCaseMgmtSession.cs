/*
 * Looks up either a case's parent or the child case itself from a child case ID.
 */
using CMS.Business.Doc;
using CMS.Business.IO;
using CMS.Business.User;
using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
    public interface IContainerCaseMgmtSession
    {
        ICaseInfo GetParentByChildID(int childCaseID);

        ICaseInfo GetChildByID(int childCaseID);    
    }
}
