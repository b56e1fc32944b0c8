using System;
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Accounting.Interface.Constants
{
    /// <summary>
    /// Operations that can be performed on <see cref="Layout"/>.
    /// </summary>
    [Flags]
    public enum CubeLayoutOperations
    {
        /// <summary>
        /// User has permission to view a <see cref="Layout"/>.
        /// </summary>
        [EnumInfo("View")]
        View = 1,

        /// <summary>
        /// User has permission to modify a <see cref="Layout"/>.
        /// </summary>
        [EnumInfo("Modify")]        
        Modify = 2
    }
}
