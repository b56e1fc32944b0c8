using System.Collections;

using CMS.Business.Util;

namespace CMS.Business.Relations
{
    /// <summary>
    /// Iterator class for iterating through Users of a Case
    /// </summary>
    public class UserCaseRelationIterator : IteratorBase
    {

        /// <summary>
        /// Adds nothing to IteratorBase; it only fixes the type for lists of user-case relations.
        /// </summary>
        public UserCaseRelationIterator(ArrayList objects)
            : base(objects)
        {
            // Nothing to do
        }
    }
}
