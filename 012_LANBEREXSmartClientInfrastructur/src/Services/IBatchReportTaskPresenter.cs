/*
 * Presenter for a named batch report. It finds distributable items from a criteria string and
 * processes them one item at a time.
 */
using System.Collections.Generic;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;


namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public interface IBatchReportTaskPresenter
    {
        string ReportName { get; }

        IEnumerable<IDistributableItem> FindItems(string criteria);

        void Process(IDistributableItem item);
    }
}
