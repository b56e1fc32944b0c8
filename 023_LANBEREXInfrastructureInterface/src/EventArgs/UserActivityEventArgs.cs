/*
 * An immutable record of one user activity: the principal, activity name, duration in
 * milliseconds, whether it threw, and the error message. A call with only a principal and a name
 * binds to the two-argument constructor, since C# prefers an overload that needs no optional
 * defaults. Both constructors leave duration 0, HasThrown false and ErrorMessage null in that
 * case.
 */
using System;
using System.Security.Principal;

namespace LANBEREX.Infrastructure.Interface.EventArgs
{
    public class UserActivityEventArgs : System.EventArgs
    {
        public IPrincipal Principal { get; private set; }

        public string ActivityName { get; private set; }

        public int DurationInMillis { get; private set; }

        public bool HasThrown { get; private set; }

        public string ErrorMessage { get; private set; }

        public UserActivityEventArgs(IPrincipal principal, string activityName)
        {
            Principal = principal;
            ActivityName = activityName;            
        }

        public UserActivityEventArgs(IPrincipal principal, string activityName, int durationInMs = 0, bool thrown = false, string errorMessage = null)
        {
            Principal = principal;
            ActivityName = activityName;
            DurationInMillis = durationInMs;
            HasThrown = thrown;
            ErrorMessage = errorMessage;
        }
    }
}
