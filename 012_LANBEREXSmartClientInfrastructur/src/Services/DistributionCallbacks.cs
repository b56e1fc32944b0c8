/*
 * Bundles two optional callbacks: one receives each item with its DistributionResult, the other
 * receives an Exception when the run completes.
 */
using System;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Services
{
    public class DistributionCallbacks
    {
        public Action<IDistributableItem, DistributionResult> OnProcessed { get; set; }

        public Action<Exception> OnCompleted { get; set; }
    }
}
