/*
 * Declares one download operation that takes a case descriptor and returns a string.
 */
using CMS.Business.DataDriven;

namespace CMS.Documents.Legacy.Shared.SDLT
{
    public interface ISDLTManagementSession
    {
        string DownloadFile(ICaseInfoDescriptor caseDes);
    }
}
