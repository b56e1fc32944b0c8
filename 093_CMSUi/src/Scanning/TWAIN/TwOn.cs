/*
 * TWAIN container kinds as 16-bit codes; DontCare, -1, is 0xFFFF unsigned.
 */
using System;

namespace CMS.Ui.Scanning.TWAIN
{
    internal enum TwOn : short
    {
        Array = 0x0003,
        Enum = 0x0004,
        One = 0x0005,
        Range = 0x0006,
        DontCare = -1
    }
}
