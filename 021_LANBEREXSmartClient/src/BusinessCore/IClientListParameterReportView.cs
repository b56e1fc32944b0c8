/*
 * Defines the view contract for the client-list report: the view receives the formatted report
 * rows together with the criteria that produced them.
 */
using LANBEREX.Infrastructure.Interface;
using LANBEREX.Infrastructure.Domain;
using LANBEREX.BusinessCore.Interface.DataTypes;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.WebService.ServiceContracts.DataTypes;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities.Report;

namespace LANBEREX.SmartClient.BusinessCore
{
    public interface IClientListParameterReportView
    {
        void LoadReportData(FormattedClientReportData reportData, ClientListReportCriteria criteria);
    }
}
