/*
 * Defines a report contract whose single SetData method hands the report a firm as a
 * FormattedEntity.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
namespace LANBEREX.SmartClient.BusinessCore.Reports
{
    public interface IFirmAwareReport
    {
        void SetData(FormattedEntity firm);
    }
}
