/*
 * Case stage contract that ties an IInfo item to a case template.
 */
using CMS.Business.Util;
namespace CMS.Business.Case
{
    public interface ICaseStageInfo : IInfo
    {
        ICaseTemplateInfo Template { get; set; }
    }
}
