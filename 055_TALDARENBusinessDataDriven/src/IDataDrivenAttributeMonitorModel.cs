namespace CMS.Business.DataDriven
{
    /// <summary> The data driven model of attribute monitors (DataDrivenAttributeMonitorModel)
    ///</summary>
    public interface IDataDrivenAttributeMonitorModel : IDataDrivenModel
    {
    }

    /// <summary> The descriptor of an attribute monitor
    ///</summary>
    public interface IAttributeMonitorInfoDescriptor : IDDInfoDescriptor
    {
    }
}
