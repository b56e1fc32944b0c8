/*
 * Fixed Guid identifiers exposed as static readonly fields, so code compares against named values
 * instead of repeating Guid literals.
 */
using System;

namespace LANBEREX.Infrastructure.Security.Constants
{
    public class BuiltInSID
    {
        public static readonly Guid Employees = Guid.Empty;
        public static readonly Guid System = new Guid("00000000-1000-0000-0000-000000000010");
        public static readonly Guid WebUsers = new Guid("00000000-2000-0000-0000-000000000010");
        public static readonly Guid UserAttribute = new Guid("00000000-3000-0000-0000-000000000010");
    }

}
