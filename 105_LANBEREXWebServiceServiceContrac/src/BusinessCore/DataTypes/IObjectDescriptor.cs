namespace LANBEREX.WebService.ServiceContracts.BusinessCore.DataTypes
{
    /// <summary>
    /// A light reference to a business object, sent for display (ClientDescriptor, MatterDescriptor).
    /// </summary>
    public interface IObjectDescriptor
    {
    }
}
