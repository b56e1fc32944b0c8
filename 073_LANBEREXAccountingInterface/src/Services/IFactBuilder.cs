/*
 * Describes a disposable fact builder that Init gives the data analysis service, with its own
 * interval in milliseconds, queue filtering and per-task processing.
 */
using LANBEREX.Infrastructure.Domain;
using LANBEREX.Infrastructure.Library.DataTypes;
using System;

namespace LANBEREX.Accounting.Interface.Services
{
    public interface IFactBuilder : IDisposable
    {
        #region Properties
        string Name { get; }
        #endregion

        void Init(IDataAnalysisService service);

        int IntervalInMs { get; }

        void FilterQueue();

        void Process(FactProcessTask task);

        /// <summary>
        /// The period is a nullable Range of nullable dates, so the whole period or either end may
        /// be absent.
        /// </summary>
        void Clean(Range<DateTime?>? period);

        void Reprocess(Range<DateTime?>? period);

        void Validate();
    }
}
