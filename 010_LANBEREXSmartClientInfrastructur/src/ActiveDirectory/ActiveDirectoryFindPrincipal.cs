/*
 * Declares Windows interop helpers and the flag constants of the directory object picker (the
 * DSOP_* values). An IntPtr extension does 64-bit pointer arithmetic. PInvoke exposes kernel32
 * global-memory locking and the ole32 storage-medium release. Five constant classes mirror the
 * picker's scope-type, init, scope-init, filter and downlevel-filter bit values. None of these
 * types hold state: the constants are OR-ed into flag fields, and each successful GlobalLock on a
 * handle must be paired with a GlobalUnlock on that same handle.
 */
using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Authentication;
using System.Security.Principal;
using System.Xml.Serialization;
using LANBEREX.SmartClient.Infrastructure.Interface;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;
using DevExpress.XtraEditors;

namespace LANBEREX.SmartClient.Infrastructure.Library.ActiveDirectory
{
    /// <summary>
    /// Internal, so these extensions are visible only inside this assembly.
    /// </summary>
    internal static class IntPtrExtensions
    {
        /// <summary>
        /// Returns a new pointer that lies offset bytes past pointer; for example, 0x1000 with
        /// offset 16 gives 0x1010, and a negative offset moves backwards.
        /// </summary>
        public static IntPtr OffsetWith(this IntPtr pointer, long offset)
        {
            // Widening to Int64 keeps the addition from wrapping, but in a 32-bit process the
            // IntPtr(long) constructor throws OverflowException when the sum does not fit in 32
            // bits.
            return new IntPtr(pointer.ToInt64() + offset);
        }
    }

    /// <summary>
    /// Each declaration binds one native export by name, so its signature and marshalling must
    /// match the native function exactly.
    /// </summary>
    internal class PInvoke
    {
        /// <summary>
        /// Locks a global memory handle and returns a pointer to its first byte, or IntPtr.Zero on
        /// failure. SetLastError lets the caller read the cause through Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern IntPtr GlobalLock(IntPtr hMem);
        /// <summary>
        /// Returns false both when the block becomes fully unlocked and when the call fails, so
        /// Marshal.GetLastWin32Error is needed to tell the two apart.
        /// </summary>
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern bool GlobalUnlock(IntPtr hMem);
        /// <summary>
        /// Frees the specified storage medium.
        /// </summary>
        /// <remarks>
        /// This function discovers how the passed medium was created and frees it appropriately.
        /// Depending on the pUnkForRelease member of STGMEDIUM, ReleaseStgMedium attempts to free the data
        /// by calling the Win32 functions DeleteObject, CloseHandle, DeleteEnhMetaFile, GlobalFree,
        /// IStream::Release and IStorage::Release.
        /// </remarks>
        /// <param name="pmedium">When this method returns, contains a <see cref="STGMEDIUM"/> structure that
        /// defines a storage medium. Callers are responsible for allocating and freeing this memory.</param>
        [DllImport("ole32.dll")]
        internal static extern void ReleaseStgMedium([In] ref STGMEDIUM pmedium);
    }

    /// <summary>
    /// Each scope type occupies its own bit from 0x1 to 0x200, so several scopes combine by OR; for
    /// example, TARGET_COMPUTER | UPLEVEL_JOINED_DOMAIN = 0x3.
    /// </summary>
    class DSOP_SCOPE_TYPE_FLAGS
    {
         public const uint DSOP_SCOPE_TYPE_TARGET_COMPUTER			   = 0x00000001;
         public const uint DSOP_SCOPE_TYPE_UPLEVEL_JOINED_DOMAIN       = 0x00000002;
         public const uint DSOP_SCOPE_TYPE_DOWNLEVEL_JOINED_DOMAIN		 = 0x00000004;
         public const uint DSOP_SCOPE_TYPE_ENTERPRISE_DOMAIN           = 0x00000008;
         public const uint DSOP_SCOPE_TYPE_GLOBAL_CATALOG				       = 0x00000010;
         public const uint DSOP_SCOPE_TYPE_EXTERNAL_UPLEVEL_DOMAIN		   = 0x00000020;
         public const uint DSOP_SCOPE_TYPE_EXTERNAL_DOWNLEVEL_DOMAIN	   = 0x00000040;
         public const uint DSOP_SCOPE_TYPE_WORKGROUP					         = 0x00000080; 
         public const uint DSOP_SCOPE_TYPE_USER_ENTERED_UPLEVEL_SCOPE	 = 0x00000100;
         public const uint DSOP_SCOPE_TYPE_USER_ENTERED_DOWNLEVEL_SCOPE = 0x00000200;


    }

    /// <summary>
    /// Dialog-wide options; the two values are separate bits and can be combined into 0x3.
    /// </summary>
    class DSOP_INIT_INFO_FLAGS {

         public const uint DSOP_FLAG_MULTISELECT                        = 0x00000001;
         public const uint DSOP_FLAG_SKIP_TARGET_COMPUTER_DC_CHECK      = 0x00000002;
    }

    /// <summary>
    /// Per-scope options made of eleven distinct single bits from 0x1 to 0x400. A scope's flag
    /// field is the OR of the wanted bits; for example, STARTING_SCOPE | DEFAULT_FILTER_USERS =
    /// 0x41.
    /// </summary>
    class DSOP_SCOPE_INIT_INFO_FLAGS {

         public const uint DSOP_SCOPE_FLAG_STARTING_SCOPE                  = 0x00000001;
         public const uint DSOP_SCOPE_FLAG_WANT_PROVIDER_WINNT             = 0x00000002;
         public const uint DSOP_SCOPE_FLAG_WANT_PROVIDER_LDAP              = 0x00000004;
         public const uint DSOP_SCOPE_FLAG_WANT_PROVIDER_GC                = 0x00000008;
         public const uint DSOP_SCOPE_FLAG_WANT_SID_PATH                   = 0x00000010;
         public const uint DSOP_SCOPE_FLAG_WANT_DOWNLEVEL_BUILTIN_PATH     = 0x00000020;
         public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_USERS            = 0x00000040;
         public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_GROUPS           = 0x00000080;
         public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_COMPUTERS        = 0x00000100;
         public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_CONTACTS         = 0x00000200;
         public const uint DSOP_SCOPE_FLAG_DEFAULT_FILTER_SERVICE_ACCOUNTS = 0x00000400;

    }

    /// <summary>
    /// Filter values for uplevel scopes, each a single bit; for example, USERS | COMPUTERS gives
    /// 0x802.
    /// </summary>
    class DSOP_FILTER_FLAGS_FLAGS {

                // Flag Values for DSOP_FILTER_FLAGS
                public const uint DSOP_FILTER_INCLUDE_ADVANCED_VIEW    = 0x00000001;
                public const uint DSOP_FILTER_USERS                    = 0x00000002;
                public const uint DSOP_FILTER_BUILTIN_GROUPS           = 0x00000004;
                public const uint DSOP_FILTER_WELL_KNOWN_PRINCIPALS    = 0x00000008;
                public const uint DSOP_FILTER_UNIVERSAL_GROUPS_DL      = 0x00000010;
                public const uint DSOP_FILTER_UNIVERSAL_GROUPS_SE      = 0x00000020;
                public const uint DSOP_FILTER_GLOBAL_GROUPS_DL         = 0x00000040;
                public const uint DSOP_FILTER_GLOBAL_GROUPS_SE         = 0x00000080;
                public const uint DSOP_FILTER_DOMAIN_LOCAL_GROUPS_DL   = 0x00000100;
                public const uint DSOP_FILTER_DOMAIN_LOCAL_GROUPS_SE   = 0x00000200;
                public const uint DSOP_FILTER_CONTACTS                 = 0x00000400;
                public const uint DSOP_FILTER_COMPUTERS                = 0x00000800;
                public const uint DSOP_FILTER_SERVICE_ACCOUNTS         = 0x00001000;

    }

    /// <summary>
    /// Every downlevel filter value sets 0x80000000 plus one distinct low bit, so an OR of several
    /// keeps the high bit; for example, USERS | LOCAL_GROUPS = 0x80000003. With the high bit set
    /// these values exceed the int range and must stay uint.
    /// </summary>
    class DSOP_DOWNLEVEL_FLAGS {

                // Down level filter values for pwzDownlevelName in 

                // DSOP_SCOPE_INIT_INFO structure.

                public const uint DSOP_DOWNLEVEL_FILTER_USERS                   = (0x80000000 | 0x00000001);
                public const uint DSOP_DOWNLEVEL_FILTER_LOCAL_GROUPS            = (0x80000000 | 0x00000002);
                public const uint DSOP_DOWNLEVEL_FILTER_GLOBAL_GROUPS           = (0x80000000 | 0x00000004);
                public const uint DSOP_DOWNLEVEL_FILTER_COMPUTERS               = (0x80000000 | 0x00000008);
                public const uint DSOP_DOWNLEVEL_FILTER_WORLD                   = (0x80000000 | 0x00000010);
                public const uint DSOP_DOWNLEVEL_FILTER_AUTHENTICATED_USER      = (0x80000000 | 0x00000020);
                public const uint DSOP_DOWNLEVEL_FILTER_ANONYMOUS               = (0x80000000 | 0x00000040);
                public const uint DSOP_DOWNLEVEL_FILTER_BATCH                   = (0x80000000 | 0x00000080);
                public const uint DSOP_DOWNLEVEL_FILTER_CREATOR_OWNER           = (0x80000000 | 0x00000100);
                public const uint DSOP_DOWNLEVEL_FILTER_CREATOR_GROUP           = (0x80000000 | 0x00000200);
                public const uint DSOP_DOWNLEVEL_FILTER_DIALUP                  = (0x80000000 | 0x00000400);
                public const uint DSOP_DOWNLEVEL_FILTER_INTERACTIVE             = (0x80000000 | 0x00000800);
                public const uint DSOP_DOWNLEVEL_FILTER_NETWORK                 = (0x80000000 | 0x00001000);
                public const uint DSOP_DOWNLEVEL_FILTER_SERVICE                 = (0x80000000 | 0x00002000);
                public const uint DSOP_DOWNLEVEL_FILTER_SYSTEM                  = (0x80000000 | 0x00004000);
                public const uint DSOP_DOWNLEVEL_FILTER_EXCLUDE_BUILTIN_GROUPS  = (0x80000000 | 0x00008000);
                public const uint DSOP_DOWNLEVEL_FILTER_TERMINAL_SERVER         = (0x80000000 | 0x00010000);
                public const uint DSOP_DOWNLEVEL_FILTER_ALL_WELLKNOWN_SIDS      = (0x80000000 | 0x00020000);
                public const uint DSOP_DOWNLEVEL_FILTER_LOCAL_SERVICE           = (0x80000000 | 0x00040000);
                public const uint DSOP_DOWNLEVEL_FILTER_NETWORK_SERVICE         = (0x80000000 | 0x00080000);
                public const uint DSOP_DOWNLEVEL_FILTER_REMOTE_LOGON            = (0x80000000 | 0x00100000);
                public const uint DSOP_DOWNLEVEL_FILTER_INTERNET_USER           = (0x80000000 | 0x00200000);
                public const uint DSOP_DOWNLEVEL_FILTER_OWNER_RIGHTS			    = (0x80000000 | 0x00400000);
                public const uint DSOP_DOWNLEVEL_FILTER_SERVICES                = (0x80000000 | 0x00800000);
                public const uint DSOP_DOWNLEVEL_FILTER_LOCAL_LOGON             = (0x80000000 | 0x01000000);
                public const uint DSOP_DOWNLEVEL_FILTER_THIS_ORG_CERT           = (0x80000000 | 0x02000000);
                public const uint DSOP_DOWNLEVEL_FILTER_IIS_APP_POOL            = (0x80000000 | 0x04000000);


    }
}
