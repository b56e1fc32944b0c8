/*
 * Mirror the picker's initialisation structures field for field, and with sequential layout the
 * order and widths here are the layout the picker reads.
 */
using System;
using System.Runtime.InteropServices;

namespace LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory
{
    // The Windows object picker's initialisation structures (objsel.h), as the picker reads them.

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    internal struct DSOP_INIT_INFO
    {
        public uint cbSize;
        [MarshalAs(UnmanagedType.LPWStr)]
        public string pwzTargetComputer;
        public uint cDsScopeInfos;
        public IntPtr aDsScopeInfos;
        public uint flOptions;
        /// <summary>
        /// RunDialog leaves these two fields at zero.
        /// </summary>
        public uint cAttributesToFetch;
        public IntPtr apwzAttributeNames;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_UPLEVEL_FILTER_FLAGS
    {
        public uint flBothModes;
        public uint flMixedModeOnly;
        public uint flNativeModeOnly;
    }

    [StructLayout(LayoutKind.Sequential)]
    internal struct DSOP_FILTER_FLAGS
    {
        /// <summary>
        /// The uplevel flags are embedded inline, followed by the downlevel filter.
        /// </summary>
        public DSOP_UPLEVEL_FILTER_FLAGS Uplevel;
        public uint flDownlevel;
    }
}
