using System.Collections.Generic;
using CMS.Business.DataDriven;

namespace CMS.Legal.Ireland.Post
{
    /// <summary>
    /// The "Out Going Post" criterion: a "contains" match on the post record's Outgoing field,
    /// whatever name the criterion row shows.
    /// </summary>
    public class OutPostSearchTerm : TextPostSearchTerm, IPostSearchTermText
    {
        List<DDQueryParameter> IPostSearchTermText.SearchText(string type, string how)
        {
            return SearchText("Outgoing", how);
        }
    }
}
