/*
 * Holds the data for a transit-money register report. It carries the filter criteria as display
 * text, the UITransitMoney rows to list, and the client, matter and packet details.
 */
using System.Collections.Generic;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;

namespace SelbeRa.Client.BusinessCore.Reports
{
    public class TransitMoneyRegisterReportData
    {
        public string PacketNumber { get; set; }

        public string MatterName { get; set; }

        public string ClientName { get; set; }

        public string Division { get; set; }

        public string ReceivedOnFilter { get; set; }

        public string ChequeDateFilter { get; set; }

        public string DispatchedOnFilter { get; set; }

        public string DocumentDateFilter { get; set; }

        public string DocumentNameContains { get; set; }

        /// <summary>
        /// Nullable, so it can hold a third state besides true and false.
        /// </summary>
        public bool? ShowDispatched { get; set; }

        public List<UITransitMoney> Documents { get; set; }

        public FormattedClient Client { get; set; }

        public FormattedMatter Matter { get; set; }
        public string PacketLocation { get; set; }
        public string PacketName { get; set; }
    }
}
