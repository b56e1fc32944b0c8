/*
 * Bit flags naming TWAIN data groups, held in a 16-bit short.
 */
using System;

namespace CMS.Ui.Scanning.TWAIN
{
    [Flags]
    internal enum TwDG : short
    {
        Control = 0x0001,
        Image = 0x0002,
        Audio = 0x0004
    }
}
