/*
 * Defines the request and result shapes for a timesheet summary report. The criteria choose a date
 * range, employees, an optional division, and whether to value by amount or by units. The result
 * gives the range and division name. For each employee it holds chargeable and non-chargeable
 * figures as arrays, plus month-to-date and year-to-date totals.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using LANBEREX.Infrastructure.Library.DataTypes;
namespace LANBEREX.Accounting.Interface.DataTypes
{
  [DataContract] public class TimesheetSummaryReportData
  {
    [DataMember] public Range<DateTime> DateRange { get; set; }
    [DataMember] public string DivisionName { get; set; }
    [DataMember] public IList<TimesheetSummaryEmployeeData> Employees { get; set; }
  }
  [DataContract] public class TimesheetSummaryEmployeeData
  {
    [DataMember] public long EmployeeID { get; set; }
    [DataMember] public string EmployeeName { get; set; }
    [DataMember] public decimal[] Chargeable { get; set; }
    [DataMember] public decimal[] NonChargeable { get; set; }
    [DataMember] public decimal ChargeableMTD { get; set; }
    [DataMember] public decimal NonChargeableMTD { get; set; }
    [DataMember] public decimal ChargeableYTD { get; set; }
    [DataMember] public decimal NonChargeableYTD { get; set; }
  }
  [DataContract] public class TimesheetSummaryReportCriteria
  {
    [DataMember] public Range<DateTime> DateRange { get; set; }
    [DataMember] public IList<long> EmployeeIDs { get; set; }
    /// <summary>
    /// These are two independent flags, so both or neither may be set; nothing here enforces a
    /// single choice.
    /// </summary>
    [DataMember] public bool ValuateByAmount { get; set; }
    [DataMember] public bool ValuateByUnits { get; set; }
    [DataMember] public long? DivisionID { get; set; }
  }
}
