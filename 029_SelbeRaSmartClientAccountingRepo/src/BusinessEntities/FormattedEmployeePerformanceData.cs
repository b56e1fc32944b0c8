/*
 * Data shapes for an employee performance report: a division and period header with a bindable
 * list of rows, each giving an employee name and fee contribution.
 */
using LANBEREX.WebService.ServiceContracts.DataTypes.Accounting.Reports;
using System;
using System.ComponentModel;

namespace SelbeRa.SmartClient.Accounting.Report.BusinessEntities
{
    public class FormattedEmployeePerformanceData
    {
        public string DivisionName { get; set; }
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
        /// <summary>
        /// A binding list, so a bound report or grid can show these rows directly.
        /// </summary>
        public BindingList<FormattedEmployeePerformanceReportRow> Employees { get; set; }
    }

    public class FormattedEmployeePerformanceReportRow
    {
        public string EmployeeName { get; set; }
        public decimal FeeContribution { get; set; }
    }
}
