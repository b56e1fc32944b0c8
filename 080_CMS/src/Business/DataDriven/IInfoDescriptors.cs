namespace CMS.Business.DataDriven
{
    /// <summary>
    /// A document folder's descriptor; it also carries the parent folder's id.
    /// </summary>
    public interface IFolderInfoDescriptor : IDDInfoDescriptor
    {
        int ParentFolderId { get; set; }
    }

    public interface IAppointmentInfoDescriptor : IDDInfoDescriptor
    {
    }

    public interface ITaskInfoDescriptor : IDDInfoDescriptor
    {
    }

    public interface IInernalEmailInfoDescriptor : IDDInfoDescriptor
    {
    }

    public interface IClientHistoryInfoDescriptor : IDDInfoDescriptor
    {
    }

    public interface ICaseHistoryInfoDescriptor : IDDInfoDescriptor
    {
    }

    public interface ICallLogInfoDescriptor : IDDInfoDescriptor
    {
    }

    public interface IActivityRequestInfoDescriptor : IDDInfoDescriptor
    {
    }

    /// <summary>
    /// A descriptor of a record of a data-driven model that is read as a generic entity.
    /// </summary>
    public interface IDataDrivenModelInfoDescriptor : IDDInfoDescriptor
    {
    }
}
