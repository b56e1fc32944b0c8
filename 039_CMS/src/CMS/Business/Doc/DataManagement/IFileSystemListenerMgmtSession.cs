namespace CMS.Business.Doc.DataManagement
{
    /// <summary>
    /// The session that watches the listener directories and offers each new file to the
    /// IFileSystemListener plugins; it is driven only by its component start-up and shutdown.
    /// </summary>
    public interface IFileSystemListenerMgmtSession
    {
    }
}
