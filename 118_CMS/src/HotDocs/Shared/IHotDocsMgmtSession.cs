/*
 * Declares the HotDocs management operations: saving and reading tag mappings per category,
 * refreshing answer files, and listing or resetting libraries.
 */
using CMS.Hotdocs.Shared.DataType;
using System.Collections.Generic;

namespace CMS.Hotdocs.Shared
{
    public interface IHotDocsMgmtSession
    {
        void SaveTagMapping(List<HotDocsTagMap> hotDocsTags, string category);
        List<HotDocsTagMap> GetTagMapping(string category);

        RefreshAnswerFilesMessage RefreshAnswerFiles(string category);

        List<LibraryDescription> GetLibraries();

        void ResetLibraries();
    }
}
