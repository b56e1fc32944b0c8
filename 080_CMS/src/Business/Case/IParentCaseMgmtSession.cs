/*
 * Extends the case session with queries returning case descriptors by name, date, reference, last
 * activity (optionally filtered by client and including closed cases), or before or after a date,
 * plus an iterator over all cases.
 */
using System;
using System.Collections.Generic;

using CMS.Business.DataDriven;

namespace CMS.Business.Case
{
	public interface IParentCaseMgmtSession : ICaseMgmtSession
	{
        List<ICaseInfoDescriptor> GetCasesByName(string name);

        List<ICaseInfoDescriptor> GetCasesByDate(DateTime date);

        List<ICaseInfoDescriptor> GetCasesByReference(string reference);

        List<ICaseInfoDescriptor> GetCasesByLastActivity(DateTime lastActivityDate, int? clientID, bool includeClosedCases);

        List<ICaseInfoDescriptor> GetCasesBefore(DateTime beforeDate);

        List<ICaseInfoDescriptor> GetCasesAfter(DateTime afterDate);

        CaseIterator GetAllCases();
	}
}
