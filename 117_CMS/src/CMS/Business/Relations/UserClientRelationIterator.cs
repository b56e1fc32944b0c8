/*
 * Iterates an ArrayList of user-client relations, adding nothing beyond passing the list to
 * IteratorBase.
 */
using System.Collections;
using CMS.Business.Util;

namespace CMS.Business.Relations {
    public class UserClientRelationIterator : IteratorBase {
        public UserClientRelationIterator(ArrayList objects) : base(objects) {
        }
    }
}
