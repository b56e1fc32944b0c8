using System;
using System.Security.Permissions;
using System.Runtime.Serialization;

namespace CMS.Business.User
{
    /// <summary>
    /// An exception to indicate an expired session or invalid session, either due
    /// to a server problem (some other node nullified the session), or due to the
    /// session being expired.
    /// </summary>
    [SerializableAttribute()]
    public class InvalidSessionException : Exceptions.CMSException
    {
        /// <summary>
        /// All constructors forward to the base exception; the serialization constructor below must
        /// stay so the exception can cross a remoting or serialization boundary.
        /// </summary>
        public InvalidSessionException()
            : base()
        {

        }

        /// <param name="msg"></param>
        public InvalidSessionException( string msg )
            : base( msg )
        {

        }

        /// <param name="msg"></param>
        /// <param name="inner"></param>
        public InvalidSessionException( string msg, System.Exception inner )
            : base( msg, inner )
        {

        }

        /// <summary>
        /// Constructor for serialization
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public InvalidSessionException( SerializationInfo info, StreamingContext context )
            : base( info, context )
        {

        }
    }
}
