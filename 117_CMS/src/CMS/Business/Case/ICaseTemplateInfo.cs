/*
 * Case template contract with a category and a lightweight form through ToLightWeight.
 */
using CMS.Business.Util;
namespace CMS.Business.Case
{
    public interface ICaseTemplateInfo : IInfo
    {
        string Category { get; set; }
        ICaseTemplateInfo ToLightWeight { get; }
    }
}
