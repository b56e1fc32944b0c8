/*
 * Declares the user-facing report steps: create or pick a definition, run it into rows, then show
 * those rows or save them as PDF or XLS.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace CMS.Business.Reports
{
   public interface IReportUiFactory
   {
      IReportInfo NewReport(string category);
      IReportInfo SelectReport(List<IReportInfo> reports);
      /// <summary>
      /// Returns the chosen report together with the dialog result, so callers can tell how the
      /// selection ended.
      /// </summary>
      KeyValuePair<DialogResult, IReportInfo> SelectReportAndDialogResult(List<IReportInfo> reports);
      List<IReportRow> RunReport(IReportInfo reportInfo, bool includeDeleted = false);
      void ShowReport(IReportInfo reportInfo, List<IReportRow> rows, string title);
      string SaveReportToPDF(IReportInfo reportInfo, List<IReportRow> rows, string title);
      string SaveReportToXLS(IReportInfo reportInfo, List<IReportRow> rows, string title);
    }
}
