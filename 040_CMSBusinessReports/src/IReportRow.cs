/*
 * Declares one result row of a report, which holds its cells and a flag marking total rows.
 */
using System.Collections.Generic;

namespace CMS.Business.Reports
{
   public interface IReportRow
   {
      int ID { get; set; }
      bool IsTotal { get; set; }
      List<IReportCell> Cells { get; set; }

      IReportCell GetCell(string attribute);
   }
}
