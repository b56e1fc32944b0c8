/*
 * Subclasses EnumInfo, adding only a public parameterless constructor.
 */
using LANBEREX.Infrastructure.Interface;

namespace LANBEREX.Infrastructure.Domain.Constants.Accounting
{
    public class ApprovalSubjectTypeInfo : EnumInfo
    {
        public ApprovalSubjectTypeInfo() { }
    }
}
