/*
 * WCF contract counting feature usage and updating a per-feature average-duration gauge.
 */
using System.ServiceModel;

namespace LANBEREX.Infrastructure.Interface.Services
{
    [ServiceContract]
    public interface IMetricsService
    {
        /// <summary>
        /// userId is -1 when the caller omits it.
        /// </summary>
        [OperationContract]
        void IncrementFeatureUsage(string featureName, long userId = -1);

        [OperationContract]
        void UpdateAverageDurationGauge(string featureName, double value);
    }
}
