/*
 * Serializable exception for failed imports, derived from CMSException; the
 * SerializationInfo/StreamingContext constructor lets the runtime rebuild it after serialization.
 */
using System;
using System.Runtime.Serialization;
using CMS.Business.Exceptions;

namespace CMS.Business.Workflow
{
    [Serializable]
    public class InvalidImportException : CMSException
    {
        public InvalidImportException()
        {
        }

        public InvalidImportException(string msg)
            : base(msg)
        {
        }

        public InvalidImportException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
