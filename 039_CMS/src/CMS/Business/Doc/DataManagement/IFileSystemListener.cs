/*
 * Declares a file handler for a listened directory, with support, priority and exclusivity flags.
 */
namespace CMS.Business.Doc.DataManagement
{
    public interface IFileSystemListener
    {
        bool IsSupported { get; }

        int Priority { get; }

        bool Exclusive { get; }

        bool Consume(string filename, string listenDirectory);
    }
}
