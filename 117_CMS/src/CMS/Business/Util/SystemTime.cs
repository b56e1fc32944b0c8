/*
 * Holds eight 16-bit date and time fields, each marshalled as an unsigned 16-bit value, in the
 * order of the Win32 SYSTEMTIME structure.
 */
using System.Runtime.InteropServices;

namespace CMS.Business.Util
{
    /// <summary>
    /// A struct uses sequential layout by default, so the order of the fields is the order in which
    /// they are marshalled.
    /// </summary>
    public struct SystemTime
    {
        [MarshalAs(UnmanagedType.U2)]
        public short Year;

        [MarshalAs(UnmanagedType.U2)]
        public short Month;

        [MarshalAs(UnmanagedType.U2)]
        public short DayOfWeek;

        [MarshalAs(UnmanagedType.U2)]
        public short Day;

        [MarshalAs(UnmanagedType.U2)]
        public short Hour;

        [MarshalAs(UnmanagedType.U2)]
        public short Minute;

        [MarshalAs(UnmanagedType.U2)]
        public short Second;

        [MarshalAs(UnmanagedType.U2)]
        public short Milliseconds;
    }
}
