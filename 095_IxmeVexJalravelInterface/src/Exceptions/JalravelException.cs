/*
 * Builds an ApplicationException whose message is the description attached to a JalravelErrorCode,
 * formatted with strings supplied by the caller. It also records the code, so callers can branch
 * on it rather than on the message text. Both code-based constructors pass through to the
 * three-argument one, which does the formatting in its base call. The string-only constructor
 * skips formatting and tags the exception as a general error.
 */
using System;
using LANBEREX.Infrastructure.Interface;


namespace IxmeVex.Jalravel.Interface.Exceptions
{
    /// <summary>
    /// Custom exception for any business logic execution exceptions relating to
    /// Jalravel
    /// </summary>
    [Serializable]
    public partial class JalravelException : ApplicationException
    {
        /// <summary>
        /// std ctor
        /// </summary>
        /// <param name="code">The error code</param>
        public JalravelException(JalravelErrorCode code) :
            this(code, null, new string[] { })
        { }

        /// <summary>
        /// std ctor
        /// </summary>
        /// <param name="code">The error code</param>
        /// <param name="additionalInfo">Any additional information to put in the formatted message (use {0} notation)</param>
        public JalravelException(JalravelErrorCode code, params string[] additionalInfo) :
            this(code, null, additionalInfo)
        { }

        /// <summary>
        /// Formats the code's description with the additional information.
        /// </summary>
        /// <param name="code">The error code</param>
        /// <param name="innerException">The exception that caused this one (or null)</param>
        /// <param name="additionalInfo">Any additional information to put in the formatted message (use {0} notation)</param>
        public JalravelException(JalravelErrorCode code, Exception innerException, params string[] additionalInfo) :
            base(string.Format(EnumUtils.GetDescription(code), additionalInfo), innerException)
        {
            // This runs only after the base message is built. If the description has more {n}
            // placeholders than additionalInfo supplies, string.Format throws FormatException
            // before this line, so the overload that takes only a code needs a description with no
            // placeholders. Example: the description "Item {0} missing" with "42" gives "Item 42
            // missing".
            this.ErrorCode = code;
        }

        /// <summary>
        /// Another additional overload to suppor the recommended formats for an exception.
        /// Currently perfectly valid do to new JalravelException(message) to generate a GeneralError.
        /// However should only be UI oriented messages as general dumping ground. Use other exceptions
        /// for API errors where external system may want significantly different info, unlike a UI message.
        /// </summary>
        /// <param name="debugMessage"></param>
        public JalravelException(string debugMessage) : base(debugMessage)
        {
            // ITS call used this ctor so make sure an error code is assigned since  set to None by default.
            this.ErrorCode = JalravelErrorCode.GeneralError;
        }

        /// <summary>
        /// The code that relates to this exception.
        /// </summary>
        public JalravelErrorCode ErrorCode { get; private set; } 
    }
}
