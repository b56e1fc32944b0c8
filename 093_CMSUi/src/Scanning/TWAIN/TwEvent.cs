/*
 * A pointer plus a 16-bit message, packed to two-byte alignment for TWAIN calls.
 */
using System;
using System.Runtime.InteropServices;

namespace CMS.Ui.Scanning.TWAIN
{
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    internal struct TwEvent
    {
        public IntPtr EventPtr;
        public short Message;
    }
}
