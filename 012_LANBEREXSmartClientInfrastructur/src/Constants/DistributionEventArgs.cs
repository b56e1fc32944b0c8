/*
 * Event data for a distribution step: it holds the selected distributable item, fixed at
 * construction from the first argument, and a Directory string that handlers may set.
 */
using System;
using System.IO;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Interface.Constants
{
    public class DistributionEventArgs : EventArgs
    {
        public DistributionEventArgs(IDistributableItem selectedItem, IDistributor distributor)
        {
            item = selectedItem;
        }

        public IDistributableItem item { get; private set; }
        public string Directory { get; set; }
    }
}
