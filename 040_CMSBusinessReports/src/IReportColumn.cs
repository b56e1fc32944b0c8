/*
 * Declares the contract for one report column, which is tied to its report by ReportId and holds
 * display, formula, format, totalling, visibility and sort settings.
 */
using CMS.Business.Reports;
using System;

namespace CMS.Business.Reports
{
   public interface IReportColumn
   {
      int Id { get; set; }
      int ReportId { get; set; }

      string Title { get; set; }
      string Attribute { get; set; }
      int Index { get; set; }
      string Formula { get; set; }
      ColumnFormat Format { get; set; }
      bool IsTotalled { get; set; }
      bool IsRequired { get; set; }

      int Width { get; set; }
      bool IsHidden { get; set; }

      bool IsOrderByColumn { get; set; }
      bool IsOrderByAscending { get; set; }
   }
}
