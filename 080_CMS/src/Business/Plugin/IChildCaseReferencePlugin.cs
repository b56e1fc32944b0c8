/*
 * Adds reference overloads for child cases that also take the parent case ID and the acting user.
 */
using CMS.Business.DataDriven.Case;
using CMS.Business.User;

namespace CMS.Business.Plugin
{
    public interface IChildCaseReferencePlugin : ICaseReferencePlugin, IPlugin
    {
        string NextReference(IDataDrivenCaseInfo caseinfo,int parentCaseId, IUserInfo userInfo);

        string PeekNextReference(IDataDrivenCaseInfo caseinfo, int parentCaseId, IUserInfo userInfo);
    }
}
