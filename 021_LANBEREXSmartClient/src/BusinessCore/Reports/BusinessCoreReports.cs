using System.Collections.Generic;
using DevExpress.XtraReports.UI;
using LANBEREX.SmartClient.BusinessCore.BusinessEntities;
using LANBEREX.SmartClient.BusinessCore.Interface.Reports;
using LANBEREX.WebService.ServiceContracts.DataTypes.Reports;
using LANBEREX.WebService.ServiceContracts.Infrastructure.DataTypes;

namespace LANBEREX.SmartClient.BusinessCore.Reports
{
    /// <summary>The Matter List report: a line for each matter, grouped as the criteria ask.</summary>
    public class MatterListReport : BusinessCoreListReport
    {
        public MatterListReport()
            : base("Matter List", "MatterNumber", "ClientName", "MatterDetails", "MatterCategory", "MatterStatus", "ResponsiblePerson", "ActingPerson", "Comments")
        {
        }

        public MatterListReportGrouping Grouping { get; set; } = MatterListReportGrouping.NoGrouping;

        public void SetData(MatterListReportData data)
        {
            if (Grouping == MatterListReportGrouping.Client)
                GroupBy("ClientName");
            else if (Grouping == MatterListReportGrouping.DivisionThenByClient)
                GroupBy("DivisionName", "ClientName");
            SetRows(data, "Matters");
        }
    }

    /// <summary>The Matters Opened report: the matters opened in each month of the financial year, by group.</summary>
    public class MattersOpenedReport : BusinessCoreListReport
    {
        public MattersOpenedReport()
            : base("Matters Opened", "MatterCategory", "Month01", "Month02", "Month03", "Month04", "Month05", "Month06", "Month07", "Month08", "Month09", "Month10", "Month11", "Month12", "SelectedFinancialYearTotal", "LastFinancialYearTotal")
        {
        }

        public void SetGrouping(MattersOpenedReportGroupBy groupBy)
        {
            if (groupBy == MattersOpenedReportGroupBy.DivisionThenByClientLabelThenByMatterCategory)
                GroupBy("DivisionName", "ClientLabelNames");
            else if (groupBy == MattersOpenedReportGroupBy.DivisionThenByMatterCategory)
                GroupBy("DivisionName");
        }

        public void SetData(MattersOpenedReportData data)
        {
            Subtitle = "Financial year starting " + data.FinancialYearStart.ToShortDateString();
            SetRows(data, "Rows");
        }
    }

    /// <summary>The Client List report: a line for each client with its matters under it.</summary>
    public class ClientListReport : BusinessCoreListReport
    {
        public ClientListReport()
            : base("Client List", "Client.Client.ClientNumber", "Client.Client.Entity.FullName")
        {
            var matters = new DetailReportBand { DataMember = "Clients.Matters" };
            var detail = new DetailBand();
            foreach (string field in new[] { "MatterNumber", "MatterDetails", "MatterStatus" })
            {
                var label = new XRLabel();
                label.DataBindings.Add(new XRBinding("Text", null, field));
                detail.Controls.Add(label);
            }
            matters.Bands.Add(detail);
            Bands.Add(matters);
        }

        public void SetData(ClientReportData data)
        {
            SetRows(data, "Clients");
        }
    }

    /// <summary>The Clients &amp; Matters Audit report: the audit entries of one event, with their before and after data.</summary>
    public class ClientMatterAuditReport : BusinessCoreListReport, IClientMatterAuditReport
    {
        public ClientMatterAuditReport()
            : base("Clients & Matters Audit", "EventTime", "UserName", "Action", "BeforeData", "AfterData")
        {
        }

        public void SetData(AuditEntryData data)
        {
            Subtitle = string.Join(" ", data.EventName, data.Client, data.Matter);
            SetRows(data, "AuditEntries");
        }
    }

    /// <summary>The Task List report: a line for each task of the task list.</summary>
    public class TaskListReport : BusinessCoreListReport
    {
        public TaskListReport()
            : base("Task List", "DueOn", "Title", "TaskStatusName", "Description")
        {
        }

        public void SetData(IList<FormattedTask> tasks)
        {
            SetRows(tasks, null);
        }
    }

    /// <summary>A matter's file cover sheet: its number, details, client and responsible person.</summary>
    public class FileCoverSheetReport : BusinessCoreListReport
    {
        public FileCoverSheetReport()
            : base("File Cover Sheet", "MatterNumber", "Details", "ClientName", "ResponsiblePersonName", "MatterCategory")
        {
        }

        public void SetData(FormattedMatter matter)
        {
            SetRows(new[] { matter }, null);
        }
    }

    /// <summary>The firm's letterhead: its name, address and contact (a sub-report of the letters and statements).</summary>
    public class LetterheadReport : BusinessCoreListReport, IFirmAwareReport
    {
        public LetterheadReport()
            : this("PreferredName", "PrimaryAddress", "PrimaryContact", "PrimaryEmail")
        {
        }

        protected LetterheadReport(params string[] fields)
            : base(string.Empty, fields)
        {
        }

        public void SetData(FormattedEntity firm)
        {
            SetRows(new[] { firm }, null);
        }
    }

    /// <summary>The compact letterhead: the firm's name and address on one line.</summary>
    public class SmallLetterheadReport : LetterheadReport
    {
        public SmallLetterheadReport()
            : base("PreferredName", "PrimaryAddress")
        {
        }
    }

    /// <summary>The footer of the firm's documents: its name and contact.</summary>
    public class SmallFooterReport : LetterheadReport
    {
        public SmallFooterReport()
            : base("PreferredName", "PrimaryContact")
        {
        }
    }
}
