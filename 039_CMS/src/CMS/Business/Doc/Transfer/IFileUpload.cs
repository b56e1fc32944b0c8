/*
 * Declares an upload sent in byte portions, then closed or aborted.
 */
namespace CMS.Business.Doc.Transfer 
{
    public interface IFileUpload
    {
        IFileTransferContext FTContext { get; }

        bool UploadNextPortion(byte[] portion);

        bool Close();

        void Abort();
    }
}
