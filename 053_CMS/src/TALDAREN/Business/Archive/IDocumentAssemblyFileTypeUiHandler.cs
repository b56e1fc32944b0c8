using System.Collections.Generic;
using TALDAREN.Business.Doc;

namespace TALDAREN.Business.Archive
{
    /// <summary>
    /// Lightweight capability checks for the UI, with no file access.
    /// </summary>
    public interface IDocumentAssemblyFileTypeUiHandler
    {
        List<string> SupportedTypes { get; }
        bool Supports(IDocumentInfo documentInfo);
        bool CanCollate(IDocumentInfo documentInfo);
    }
}
