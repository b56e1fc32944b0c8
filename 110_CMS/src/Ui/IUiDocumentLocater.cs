namespace CMS.Ui
{
    /// <summary>
    /// A locater plug-in that finds documents: the document commands hand it the documents to show.
    /// </summary>
    public interface IUiDocumentLocater : IUiObjectLocater
    {
    }
}
