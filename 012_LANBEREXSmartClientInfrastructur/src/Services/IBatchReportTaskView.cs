/*
 * View for a batch report task. It exposes the report's name and display name, its distributable
 * items and a distribution options dictionary. Criteria round-trip as strings through LoadCriteria
 * and GetCriteria. Items are processed singly, and the report can be previewed.
 */
using System.Collections.Generic;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IBatchReportTaskView
    {
        string ReportName { get; }

        string ReportDisplayName { get; }

        IEnumerable<IDistributableItem> DistributableItems { get; }
        
        IDictionary<string, object> DistributionOptions { get; }

        void LoadCriteria(string criteria);

        string GetCriteria();

        void Process(IDistributableItem item);

        void Preview();
    }
}
