/*
 * One row of the outsourced cash receipts report: a data-contract bag of account, date, reference,
 * client, matter, narrative and money fields that is serialized inside its parent report's Rows
 * list.
 */
using System;
using System.Runtime.Serialization;
using System.Windows.Forms;
using LANBEREX.Infrastructure.Interface.Services;
using DevExpress.XtraGrid.Columns;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;

namespace IxmeVex.Accounting.Ireland.Client
{
    namespace Reports
    {
        [DataContract]
        public class OutourceCashReceiptsReportUiDataRow
        {
            [DataMember]
            public string AccountCode { get; set; }
            [DataMember]
            public DateTime EntryDate { get; set; }
            [DataMember]
            public string ReferenceNumber { get; set; }
            [DataMember]
            public string ClientNumber { get; set; }
            [DataMember]
            public string MatterNumber { get; set; }
            [DataMember]
            public string Narrative { get; set; }
            [DataMember]
            public decimal Amount { get; set; }
            [DataMember]
            public decimal VAT { get; set; }
            /// <summary>
            /// Total is stored as it is set. Nothing here computes it from Amount and VAT, so a
            /// caller that changes either must also update Total.
            /// </summary>
            [DataMember]
            public decimal Total { get; set; }

            public OutourceCashReceiptsReportUiDataRow()
            {

            }
        }
    }
}
