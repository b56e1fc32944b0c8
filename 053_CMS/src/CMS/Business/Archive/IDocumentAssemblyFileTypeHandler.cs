/*
 * Defines the contract a file-type plugin meets to take part in document assembly: tag discovery,
 * compilation with diagnostics, assembling documents into one output path, and tag substitution.
 * It also defines the diagnostic kinds and the shape of what compilation reports. The Direct
 * variant adds a substitution overload that takes a file name by reference and returns success as
 * a bool.
 */
using System.Collections.Generic;
using CMS.Business.Doc;
using CMS.Business.Doc.Transfer;
using CMS.Business.Tag.Language;

namespace CMS.Business.Archive
{
    public enum CompilerOutputType
    {
        Error,
        Warning
    }

    public interface ICompilerOutput
    {
        CompilerOutputType OutputType { get; }
        string Source { get; }
        string Message { get; }
    }

    public interface IDocumentAssemblyFileTypeHandler
    {
        List<string> SupportedTypes { get; }
        bool Supports(IDocumentInfo documentInfo);
        List<ITag> GetTags(IDocumentInfo documentInfo);
        /// <summary>
        /// output is passed by ref, so an implementation can add to the caller's list or replace
        /// it.
        /// </summary>
        bool Compile(IDocumentInfo documentInfo, IFileTransferContext ftContext, ref List<ICompilerOutput> output, bool final);
        string DoAssembly(int fsId, int infoId, List<IDocumentInfo> documents);
        string DoTextSubstitution(ref IDocumentInfo documentInfo, IDocumentInfo originalInfo, List<ITag> tags);
    }

    public interface IDocumentAssemblyFileTypeHandlerDirect : IDocumentAssemblyFileTypeHandler
    {
        bool DoTextSubstitution(ref string filename, IDocumentInfo originalInfo, List<ITag> tags);
    }
}
