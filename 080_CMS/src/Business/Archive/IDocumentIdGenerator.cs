/*
 * Reports its tag names and produces a string-to-string map for a document and user.
 */
using System.Collections.Generic;

using CMS.Business.Doc;
using CMS.Business.User;

namespace CMS.Business.Archive
{
    public interface IDocumentIdGenerator
    {
        string[] GetTags();

        Dictionary<string, string> GenerateIds(IDocumentInfo docInfo, IUserInfo userInfo);
    }
}
