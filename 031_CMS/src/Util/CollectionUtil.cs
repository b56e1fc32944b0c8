/*
 * Copies any non-generic collection into a new ArrayList in enumeration order; the elements are
 * the same objects, and collection must not be null.
 */
using System.Collections;

namespace CMS.Util
{
    public static class CollectionUtil
    {
        /// <summary>
        /// Creates a new .NET arraylist from an existing collection
        /// </summary>
        /// <param name="collection">The base collection</param>
        /// <returns>An arraylist of the given collection</returns>
        public static ArrayList CollectionToArrayList(ICollection collection)
        {
            ArrayList newArrayList = new ArrayList();
            foreach(object collObj in collection)
            {
                newArrayList.Add(collObj);
            }
            return newArrayList;
        }
    }
}
