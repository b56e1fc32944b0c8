/*
 * Throws ArgumentNullException or ArgumentException, carrying the given parameter name, when a
 * value is null, an empty string or of an unsuitable type; otherwise it returns with no effect.
 */
using System;

namespace LANBEREX.Infrastructure.Library
{
    /// <summary>
    /// Argument checks that throw the usual argument exceptions.
    /// </summary>
    public static class Guard
    {
        public static void ArgumentNotNull(object argumentValue, string argumentName)
        {
            if (argumentValue == null)
            {
                throw new ArgumentNullException(argumentName);
            }
        }

        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            ArgumentNotNull(argumentValue, argumentName);
            // Null is checked first so that Length is read only on a real string; whitespace-only
            // strings pass.
            if (argumentValue.Length == 0)
            {
                throw new ArgumentException(argumentName + " must not be empty.", argumentName);
            }
        }

        public static void TypeIsAssignableFromType(Type assignee, Type providedType, string argumentName)
        {
            // Passes when a value of assignee can be stored in providedType: assignee string with
            // providedType object passes, and the reverse throws.
            if (!providedType.IsAssignableFrom(assignee))
            {
                throw new ArgumentException(string.Format("Type {0} is not compatible with type {1}.", assignee, providedType), argumentName);
            }
        }
    }
}
