namespace CMS.Business.Doc
{
    /// <summary>
    /// Where the root-folder store of this process is found: the document folder data tier
    /// registers itself here when it is built.
    /// </summary>
    public static class RootFolderFormatter
    {
        public static IRootFolderManager RootFolderManager { get; set; }
    }
}
