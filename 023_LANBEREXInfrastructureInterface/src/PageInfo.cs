/*
 * Carries a page index and size through data-contract serialization; the parameterless constructor
 * asks for page 0 with AllRecords, so every record lands in one page.
 */
using System.Runtime.Serialization;

namespace LANBEREX.Infrastructure.Interface
{
    [DataContract]
    public class PageInfo
    {
        public const int AllRecords = int.MaxValue;

        public PageInfo()
            : this(0, int.MaxValue)
        {
        }

        public PageInfo(int pageIndex, int pageSize)
        {
            PageIndex = pageIndex;
            PageSize = pageSize;
        }

        [DataMember]
        public int PageIndex { get; set; }
        [DataMember]
        public int PageSize { get; set; }
    }
}
