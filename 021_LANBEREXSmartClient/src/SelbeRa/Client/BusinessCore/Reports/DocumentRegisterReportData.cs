/*
 * Carries a document register report's filter settings, matched documents, client, matter and
 * packet details as settable properties, with no logic to check or fill them.
 */
namespace SelbeRa.Client.BusinessCore.Reports
{
    using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
    using SelbeRa.Client.BusinessCore.BusinessEntities;
    using System.Collections.Generic;
    public class DocumentRegisterReportData
    {
        //Values To Be set during filtering documents
        public string PacketNumber { get; set; }
        public string MatterName { get; set; }
        public string ClientName { get; set; }
        public string DocumentType { get; set; }
        /// <summary>
        /// The date filters are plain strings, so nothing here parses or checks their format.
        /// </summary>
        public string ReceivedOnFilter { get; set; }
        public string DispatchedOnFilter { get; set; }
        public string DocumentDateFilter { get; set; }
        public string ReviewDateFilter { get; set; }
        public string DocumentNameContains { get; set; }
        /// <summary>
        /// Being nullable, this can stay unset as well as be true or false.
        /// </summary>
        public bool? ShowDispatched { get; set; }
        /// <summary>
        /// Stays null until assigned, because nothing here creates the list.
        /// </summary>
        public List<FormattedPaperDocument> Documents { get; set; }
        public FormattedClient Client { get; set; }
        public FormattedMatter Matter { get; set; }
        //Only to show on report.
        public string PacketLocation { get; set; }
        public string PacketName { get; set; }
        public bool ShowListingReport { get; set; }
    }
}
