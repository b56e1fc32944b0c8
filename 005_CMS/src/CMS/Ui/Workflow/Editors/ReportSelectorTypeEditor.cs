/*
 * Selects a report template for an activity property through a modal report editor form. The
 * current TemplateAttribute's ID is sent to the form, or -1 when no attribute is set. The
 * IReportInfo the form returns is copied into a new TemplateAttribute.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Doc;

using CMS.Business.Reports;

namespace CMS.Ui.Workflow.Editors
{
    public class ReportSelectorTypeEditor : UITypeEditor
    {
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.ReportTemplateAttributeEditor, IxvoTor";

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                return base.GetEditStyle(context);
            }
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context == null || context.Instance == null || provider == null)
            {
                return value;
            }

            Type type = Type.GetType(UI);
            IActivityAttributeEditor editor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

            if (editor == null)
            {
                CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                return value;
            }

            TemplateAttribute currentReportAttr = value as TemplateAttribute;
            // -1 is the value sent when there is no current report, for example when the property
            // is still null or holds something other than a TemplateAttribute.
            int currentReportID = currentReportAttr == null ? -1 : currentReportAttr.TemplateID;
            object newReport = null;

            // A false return keeps the old value untouched.
            if (!editor.Invoke(new object[] { currentReportID }, ref newReport))
            {
                return value;
            }

            IReportInfo newInfo = newReport as IReportInfo;

            // After a successful Invoke a new attribute is always returned. If the form's result
            // is not an IReportInfo, its ID and name stay at their defaults.
            currentReportAttr = new TemplateAttribute();

            if (newInfo != null)
            {
                currentReportAttr.TemplateID = newInfo.ID;
                currentReportAttr.TemplateName = newInfo.Name;
            }

            return currentReportAttr;
        }
    }
}
