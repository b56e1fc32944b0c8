/*
 * Declares two contracts. One is a listener that is handed a case on update. The other is the case
 * data session, which creates, updates, closes, reopens, deletes and queries cases and builds case
 * reports from a query object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CMS.Business.User;
using CMS.DD.Case.Report.Shared;

namespace CMS.Data.Case
{
	public interface ICaseCacheListener
	{
		void OnUpdate(CMS.Business.Case.ICaseInfo caseInfo);
	}

	public interface ICaseDataSession
	{
		ICaseReportQueryResult CreateCaseReport(ICaseReportDataQuery dataQuery);

		/// <summary>
		/// Create returns an ICaseInfo rather than changing its argument, so callers should keep
		/// the returned value.
		/// </summary>
		CMS.Business.Case.ICaseInfo Create(CMS.Business.Case.ICaseInfo caseInfo, IUserInfo userInfo);
		/// <summary>
		/// Takes the case by ref, so the caller's variable may point at a different ICaseInfo
		/// afterwards. UpdateClosedCase below follows the same pattern.
		/// </summary>
		void Update(ref CMS.Business.Case.ICaseInfo caseInfo);
		void UpdateClosedCase(ref CMS.Business.Case.ICaseInfo caseInfo);
		void Delete(int caseID);
		CMS.Business.Case.CaseInfo FindByPrimaryKey(int caseID, bool includeDeleted = false);
		ArrayList FindByClientID(int clientID);
		ArrayList FindByName(string name);
		Business.DataDriven.ICaseInfoDescriptor GetCaseByReference(string reference);
		ArrayList FindAll();
		List<Business.DataDriven.ICaseInfoDescriptor> FindCasesBefore(DateTime beforeDate);
		ArrayList FindCaseContactIDs();
		/// <summary>
		/// storageLocation is optional and defaults to an empty string, so Close(id) on its own is
		/// a valid call.
		/// </summary>
		void Close(int id, string storageLocation = "");
		void Reopen(int id);
		int GetCaseCount(int clientID);

		ArrayList FindAllCasesForModels(List<CMS.Business.DataDriven.Case.IDataDrivenCaseModel> modelList);
	}
}
