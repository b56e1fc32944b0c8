/*
 * Wraps a list of prefix entries in the shared IteratorBase behaviour and adds nothing of its own.
 */
using System.Collections;

using CMS.Business.Util;
using CMS.Business.Exceptions;

namespace CMS.Business.Archive
{
    public class DocumentPrefixIterator : IteratorBase
    {
        public DocumentPrefixIterator(ArrayList documentPrefixes)
            : base(documentPrefixes)
        {
        }
    }
}
