using CMS.Business.DataDriven;

namespace CMS.DueDiligence.Shared.DataTypes
{
    /// <summary>
    /// The data-driven model whose instances are a case's due-diligence records (CaseAMLInfo).
    /// </summary>
    public interface IDataDrivenCaseAMLModel : IDataDrivenModel
    {
    }
}
