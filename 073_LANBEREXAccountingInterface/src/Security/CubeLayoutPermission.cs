using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Security
{
    /// <summary>
    /// Represent permissions applicable to a <see cref="Layout"/>.
    /// </summary>
    /// <remarks>
    /// Similar to the <see cref="Constants.CubeLayoutOperations"/>.
    /// </remarks>
    [Flags]
    public enum CubeLayoutPermission
    {
        /// <summary>
        /// Permission to view a <see cref="Layout"/>.
        /// </summary>
        [EnumInfo("View")]
        View = 0,

        /// <summary>
        /// Permission to modify a <see cref="Layout"/>.
        /// </summary>
        [EnumInfo("Modify")]
        Modify = 1
    }
}
