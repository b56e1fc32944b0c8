/*
 * Declares a report definition that extends IInfo with a category, a description, allowed user
 * roles, model ids, and lists of criteria, columns and charts.
 */
using CMS.Business.DataDriven;
using CMS.Business.Reports;
using System.Collections.Generic;
using CMS.Business.Util;

namespace CMS.Business.Reports
{
   public interface IReportInfo : IInfo
   {
      string Category { get; set; }

      string Description { get; set; }

      List<string> UserRoles { get; set; }

      List<string> ModelIds { get; set; }

      List<IReportCriteria> Criteria { get; set; }
      List<IReportColumn> Columns { get; set; }
      List<IReportChart> Charts { get; set; }

      bool Landscape { get; set; }
   }
}
