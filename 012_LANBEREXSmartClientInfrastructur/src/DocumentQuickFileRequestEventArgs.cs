/*
 * Event arguments pairing a distributable item with a distributor configuration; the constructor
 * sets both, and both stay publicly writable afterwards.
 */
using System;

using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.SmartClient.Infrastructure.Interface.Services;

namespace LANBEREX.SmartClient.Infrastructure.Interface {
    public class DocumentQuickFileRequestEventArgs : EventArgs {

        public DocumentQuickFileRequestEventArgs(IDistributableItem item, IDistributorConfig config) {
            DistributableItem = item;
            Config = config;
        }


        public IDistributableItem DistributableItem { get; set; }

        public IDistributorConfig Config { get; set; }
    }
}
