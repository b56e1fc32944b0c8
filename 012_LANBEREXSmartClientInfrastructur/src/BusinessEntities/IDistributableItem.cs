using System;
using System.Collections.Generic;

using LANBEREX.SmartClient.Infrastructure.Interface.Constants;


namespace LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities
{
    public interface IDistributableItem
    {
        object Distributable { get; set; }

        /// <summary>
        /// Holds one of the DistributionProcessStatus values, whose EnumInfo texts describe each
        /// stage.
        /// </summary>
        DistributionProcessStatus DistributionProcessStatus { get; set; }

        /// <summary>
        /// Gets the distribution args. This property is common
        /// across all distributor registered using <see cref="LANBEREX.SmartClient.Infrastructure.Interface.Services.IDistributionService.RegisterDistributor"/>
        /// method.
        /// </summary>
        /// <value>The distribution args.</value>
        IDictionary<string, object> DistributionArgs { get; }

        /// <summary>
        /// Message to represent distribution process status
        /// </summary>
        string StatusMessage { get; set; }

        /// <summary>
        /// Exceptions in the distribution process of this item
        /// </summary>
        IList<Exception> Exceptions { get; }

        /// <summary>
        /// Kept only for older callers; new code reads DistributionArgs.
        /// </summary>
        [Obsolete("Use DistributionArgs instead")]
        DistributionOptions DistributionOptions { get; }
    }
}
