namespace CMS.Business.DataDriven.Archive
{
    /// <summary>
    /// The model of document libraries, which DataDrivenDocumentLibraryDescriptor makes instances of.
    /// </summary>
    public interface IDataDrivenDocumentLibraryModel : IDataDrivenModel
    {
    }
}
