/*
 * Chooses among large, small and shell icon sizes.
 */
using System.Security;
using Microsoft.Win32.SafeHandles;

namespace LANBEREX.SmartClient.Infrastructure.Library.Utils
{
    public enum IconSize
    {
        Large,
        Small,
        Shell
    }
}
