/*
 * Iterates an ArrayList of cases using the shared IteratorBase behaviour unchanged.
 */
using CMS.Business.Util;
using System.Collections;

namespace CMS.Business.Case
{
    /// <summary>
    /// Case Iterator Class
    /// </summary>
    public class CaseIterator : IteratorBase
    {
        public CaseIterator(ArrayList cases)
            : base(cases)
        {
        }
    }
}
