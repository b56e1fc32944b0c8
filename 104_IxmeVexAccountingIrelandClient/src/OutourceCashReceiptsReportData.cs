/*
 * Holds one outsourced cash receipts report for transfer: the From and To dates, the account
 * string and the list of rows, with no logic of its own. Callers fill it through the setters, and
 * nothing here checks that From comes before To.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using LANBEREX.SmartClient.Infrastructure.Interface.BusinessEntities;
using LANBEREX.Infrastructure.Interface.Services;
using DevExpress.XtraGrid.Columns;
using LANBEREX.Infrastructure.Interface.Constants;
using DevExpress.XtraPrinting;
using System.Runtime.Serialization;
using DevExpress.XtraReports.UI;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using LANBEREX.SmartClient.Infrastructure.Library.Services;
using LANBEREX.BusinessCore.Interface.Constants;
using LANBEREX.WebService.ServiceContracts;
using LANBEREX.SmartClient.BusinessCore.Interface;
using LANBEREX.Infrastructure.Interface;
using LANBEREX.SmartClient.BusinessCore.Reports;
using LANBEREX.Accounting.Interface;

namespace IxmeVex.Accounting.Ireland.Client
{
    namespace Reports
    {
        /// <summary>
        /// Carries the outsourced cash receipts report: the period, the account and its rows. The
        /// class has [DataContract] and its members have [DataMember], so a
        /// DataContractSerializer writes them across.
        /// </summary>
        [DataContract]
        public class OutourceCashReceiptsReportData
        {
            [DataMember]
            public DateTime From { get; set;}
            [DataMember]
            public DateTime To { get; set;}
            [DataMember]
            public string Account { get; set;}

            /// <summary>
            /// Rows has no initializer and the constructor leaves it alone, so it is null, not
            /// empty, until a caller assigns it. Code that reads it should test for null.
            /// </summary>
            [DataMember]
            public List<IxmeVex.Accounting.Ireland.Client.Reports.OutourceCashReceiptsReportUiDataRow> Rows { get; set;}

            /// <summary>
            /// This constructor sets nothing, so both dates start at DateTime.MinValue and Account
            /// starts null.
            /// </summary>
            public OutourceCashReceiptsReportData()
            {

            }

        }
    }
}
