namespace CMS.Business.DataDriven
{
    /// <summary>
    /// Marks the attribute models of data-driven entities.
    /// </summary>
    public interface IDataDrivenEntityAttributeModel : IDataDrivenAttributeModel
    {
    }
}
