namespace Microsoft.Office.Interop.Word
{
    /// <summary>
    /// Word's application and document types, which the embedded declarations beside this file
    /// (Document1.cs) and the PDF converter use but the first commit does not hold. Word is a host that
    /// is not here: these are plain declarations over the embedded interfaces, not bound to Word's type
    /// library.
    /// </summary>
    public interface Application : _Application
    {
    }

    public interface Document : _Document
    {
    }
}
