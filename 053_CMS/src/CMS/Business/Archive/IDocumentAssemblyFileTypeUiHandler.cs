/*
 * Describes the user-interface side of a file-type handler: the extensions it claims, whether a
 * given document matches, and whether that document may be collated.
 */
using System.Collections.Generic;
using CMS.Business.Doc;

namespace CMS.Business.Archive
{
    public interface IDocumentAssemblyFileTypeUiHandler
    {
        List<string> SupportedTypes { get; }
        bool Supports(IDocumentInfo documentInfo);
        bool CanCollate(IDocumentInfo documentInfo);
    }
}
