/*
 * Returns a string-to-string replacement map under a named alias, for an object given either as a
 * descriptor or as an info.
 */
using System.Collections.Generic;
using CMS.Business;
using CMS.Business.Job;
using CMS.Business.DataDriven;
using CMS.Business.Util;

namespace CMS.Replacement
{
    public interface IReplacementMgmtSession
    {
        Dictionary<string, string> GetReplacements(IDDInfoDescriptor oid, string replacementAlias);
        Dictionary<string, string> GetReplacements(IInfo info, string replacementAlias);
    }
}
