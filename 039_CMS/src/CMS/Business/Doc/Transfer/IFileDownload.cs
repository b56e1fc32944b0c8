/*
 * Declares a download read in successive byte portions, with a total size and a Release call.
 */
namespace CMS.Business.Doc.Transfer
{
    public interface IFileDownload
    {
        int SiteId { get; }

        byte[] GetNextPortion();

        byte[] GetNextPortion(int portionSizeBytes);

        long TotalSize { get; }

        void Release();
    }
}
