namespace CMS.Business.DataDriven
{
    /// <summary> The data driven model of watched documents (DataDrivenWatchedDocumentModel)
    ///</summary>
    public interface IDataDrivenWatchedDocumentModel : IDataDrivenModel
    {
    }

    /// <summary> The descriptor of a watched document
    ///</summary>
    public interface IWatchedDocumentInfoDescriptor : IDDInfoDescriptor
    {
    }
}
