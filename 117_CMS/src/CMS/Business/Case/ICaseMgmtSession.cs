using System.Collections;
using System.Collections.Generic;
using CMS.Business.DataDriven;
using CMS.Business.DataDriven.Case;
using CMS.Business.User;
using CMS.DD.Case.Report.Shared;

namespace CMS.Business.Case
{
    public interface ICaseMgmtSession
    {
        bool MoveChildMatter(int parentId, ref ICaseInfo childCaseInfo, IUserInfo userInfo);

        /// <summary>
        /// Create the new case.
        /// This method populates the Id property after the case has been saved.
        /// </summary>
        /// <param name="caseInfo">The case information</param>
        /// <param name="userInfo">The user creating the case</param>
        /// <returns>True if the case was sucessfully created</returns>
        bool Create(ref ICaseInfo caseInfo, IUserInfo userInfo);

        /// <summary>
        /// Update the case.
        /// This method populates the Id property after the case has been saved.
        /// </summary>
        /// <param name="caseInfo">The case information</param>
        /// <param name="userInfo">The user updating the case</param>
        /// <returns>True if the case was successfully updated</returns>
        bool Update(ref ICaseInfo caseInfo, IUserInfo userInfo);

        bool UpdateClosedCase(ref ICaseInfo caseInfo, IUserInfo userInfo);

        bool UpdateUndertaking(ICaseInfo caseInfo, Undertakings undertaking);

        bool Upgrade(ICaseInfoDescriptor caseDes, IDataDrivenCaseModel newDdModel, out ICaseInfoDescriptor newCaseDes, IUserInfo userInfo);

        bool Upgradable(IDataDrivenCaseModel caseModel);

        ArrayList GetUpgradeTransitions(IDataDrivenCaseModel caseModel);

        /// <summary>
        /// The deletion flag defaults to false, which may change what a delete does.
        /// </summary>
        bool Delete(ICaseInfo caseInfo, IUserInfo userInfo, bool deletion = false);

        bool PermanentlyDeleteMatter(ICaseInfo caseInfo, IUserInfo userInfo);

        void CloseCase(IDataDrivenCaseInfo caseInfo, out IDataDrivenCaseInfo updatedCaseInfo, IUserInfo userInfo);

        bool ReopenCase(ICaseInfoDescriptor caseInfoDes, IUserInfo userInfo);

        List<IClientInfoDescriptor> GetClientsOfClosedCases(string category);

        ICaseInfo GetCaseByCaseID(int caseID);

        ICaseInfoDescriptor GetCaseByReference(string caseReference);

        CaseIterator GetCasesByClientID(int clientID);

        int GetCaseCount(int clientID);

        List<ICaseInfoDescriptor> GetAllCaseDescriptors();

        List<ICaseInfoDescriptor> GetClosedCases(IUserInfo userInfo);

        List<ICaseInfoDescriptor> GetCaseDescriptorsByClientID(int clientID);

        ICaseInfoDescriptor GetCaseDescriptorById(int caseId);

        List<ICaseInfoDescriptor> GetCaseDescriptors(List<int> caseIds);
        ICaseReport CreateCaseReport(ICaseReportQuery query);
    }
}
