using LANBEREX.SmartClient.BusinessCore.Reports;

namespace SelbeRa.Client.BusinessCore.Reports
{
    /// <summary>The Safe Custody Register: the packets' documents, where they are and whether sent out or checked out.</summary>
    public class PaperDocumentListReport : BusinessCoreListReport
    {
        public PaperDocumentListReport()
            : base("Safe Custody Register", "PacketNumber", "DocumentName", "DocumentType", "ClientName", "MatterDetails", "ReceivedOn", "IsDispatched", "IsCheckedOut")
        {
        }

        protected PaperDocumentListReport(string title)
            : base(title, "DocumentName", "DocumentType", "DocumentDate", "ReceivedOn")
        {
        }

        public void SetData(DocumentRegisterReportData data)
        {
            Subtitle = string.Join(" ", data.PacketNumber, data.PacketName, data.PacketLocation);
            SetRows(data, "Documents");
        }
    }

    /// <summary>A safe custody packet's cover sheet: the packet and the documents in it.</summary>
    public class SafeCustodyCoversheetReport : PaperDocumentListReport
    {
        public SafeCustodyCoversheetReport()
            : base("Safe Custody Coversheet")
        {
        }
    }

    /// <summary>The Transit Money Register: the cheques held in transit, for which client and matter, and whether dispatched.</summary>
    public class TransitMoneyRegisterReport : BusinessCoreListReport
    {
        public TransitMoneyRegisterReport()
            : base("Transit Money Register", "ChequeDate", "ChequeNumber", "Amount", "PaidFrom", "PaidTo", "ClientName", "MatterDetails", "IsDispatched")
        {
        }

        public void SetData(TransitMoneyRegisterReportData data)
        {
            Subtitle = data.Division;
            SetRows(data, "Documents");
        }
    }
}
