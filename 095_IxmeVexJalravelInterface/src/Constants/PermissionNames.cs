/*
 * Permission key, with EnumInfo supplying its display name and description.
 */
using LANBEREX.Infrastructure.Interface;


namespace IxmeVex.Jalravel.Interface.Constants
{
    public class PermissionNames
    {
        [EnumInfo("Documents", "Work with document and workflow features")]
        public const string JalravelPermission = "P:Jalravel";
    }

}
