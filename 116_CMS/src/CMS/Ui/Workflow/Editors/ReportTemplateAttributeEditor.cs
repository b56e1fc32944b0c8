using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CMS.Business.Workflow;
using CMS.Business.Reports;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Util;


namespace CMS.Ui.Workflow.Editors
{
  /// <summary>
  /// Description of ReportTemplateAttributeEditor.
  /// </summary>
  public class ReportTemplateAttributeEditor: CMS.Business.Workflow.Activities.IActivityAttributeEditor
  {
    public bool Invoke(object[] inputs, ref object output)
    {
      // Accepts one input that is either null or a report id; anything else is rejected without
      // opening the dialog.
      if (inputs.Length != 1 || inputs[0] != null && !(inputs[0] is int))
        return false;
      else
      {
        try
        {
          // show the wait cursor, as this editor is not expected to work instantly
          Cursor.Current = Cursors.WaitCursor;
          
          Forms.ReportTemplateSelectForm frm = new Forms.ReportTemplateSelectForm();
          List<IReportInfo> reports = new List<IReportInfo>();

          // call to add selected reports to the selection list.
          if ((inputs.Length > 0) && (inputs[0] is int)) {
            // A report that no longer exists is skipped, so the dialog opens with an empty
            // selection.
            IReportInfo report = CMS.Business.Reports.ReportsUtil.Instance.Session.Get((int)inputs[0]);
            // protect for stale or non-existent id
            if (report != null) {
              reports.Add(report);
            }
          }
          frm.Reports = reports;
          frm.StartPosition = FormStartPosition.CenterParent;
          if (frm.ShowDialog() == DialogResult.Cancel || frm.Reports == null)
            return false;
          else
          {
            // An empty list yields null, clearing the setting; with several entries only the first
            // is kept.
            output = (frm.Reports.Count == 0)? null : frm.Reports[0];
            return true;
          }
        }
        catch (Exception e)
        {
          // Any failure while loading or showing is logged and treated as a cancel, so the editor
          // never throws.
          CMS.Business.Util.CMSLogger.Logger.Error(e);
          return false;
        }
        finally
        {
          //restore the default cursor
          Cursor.Current = Cursors.Default;            
        }
      }
    }
  }
}
