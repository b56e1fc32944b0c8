/*
 * Adds an upgrade of a case to a new category and instance, returning the new case through an out
 * parameter.
 */
using CMS.Business.User;
using System;

namespace CMS.Business.Case
{
    public interface IUpgradeableCaseMgmtSession : ICaseMgmtSession
    {
        bool Upgrade(CaseInfo caseInfo, String newCategory, String newInstance, out CaseInfo newCaseInfo, IUserInfo userInfo);
    }
}
