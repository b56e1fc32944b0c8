/*
 * Iterates an ArrayList of clients using the shared IteratorBase behaviour unchanged.
 */
using CMS.Business.Util;
using System.Collections;

namespace CMS.Business.Client
{
    /// <summary>
    /// Client Iterator Class
    /// </summary>
    public class ClientIterator : IteratorBase
    {
        public ClientIterator(ArrayList clients)
            : base(clients)
        {
        }
    }
}
