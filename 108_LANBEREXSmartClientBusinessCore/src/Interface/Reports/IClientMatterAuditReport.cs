/*
 * Defines a report contract with one member, SetData, which hands the implementing report an
 * AuditEntryData instance.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Interface.Reports
{
    public interface IClientMatterAuditReport
    {
        void SetData(AuditEntryData data);
    }
}
