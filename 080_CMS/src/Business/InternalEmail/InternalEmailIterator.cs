/*
 * Wraps an ArrayList of internal emails for iteration, handing it unchanged to IteratorBase, which
 * does the iterating.
 */
using System.Collections;

using CMS.Business.Util;

namespace CMS.Business.InternalEmail
{
    public class InternalEmailIterator : IteratorBase
    {
        /// <summary>
        /// 
        /// </summary>
        /// <param name="internalEmails"></param>
        public InternalEmailIterator(ArrayList internalEmails) : base(internalEmails){ }
    }
}
