/*
 * Dashboard queries returning matter aging days keyed by an integer, and matter counts per type,
 * optionally including archived matters.
 */
using CMS.Business.Util;
using CMS.Business.User;
using CMS.Business.DataDriven.Case;
using System.Collections.Generic;
using System.Data.SqlClient;
using CMS.Business.Client;
using CMS.Business.Exceptions;

namespace CMS
{
    public interface IMatterDashbaordMgmtSession
    {
        Dictionary<int, int> GetMatterAgingDays();
        Dictionary<string, int> GetMatterTypeCount(bool includeArchived);
    }
}
