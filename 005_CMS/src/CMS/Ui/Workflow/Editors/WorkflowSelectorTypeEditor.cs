/*
 * Selects a workflow template document for an activity property. The stored TemplateAttribute
 * holds only an ID, so the current document is fetched from the master document session before the
 * modal form opens. The IDocumentInfo the form returns is turned back into a new TemplateAttribute
 * holding its ID and Name.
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

namespace CMS.Ui.Workflow.Editors
{
    public class WorkflowSelectorTypeEditor : UITypeEditor
    {
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.WorkflowTemplateAttributeEditor, IxvoTor";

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

            TemplateAttribute currentTemplateAttr = value as TemplateAttribute;
            // The form works with a full document rather than an ID, and it gets null when no
            // attribute is set.
            IDocumentInfo currentTemplate = currentTemplateAttr == null ? null : DocumentMgmtSessionSingleton.MasterSession.GetDocument(currentTemplateAttr.TemplateID);
            object newTemplate = null;

            // A false return from Invoke keeps the stored attribute.
            if (!editor.Invoke(new object[] { currentTemplate }, ref newTemplate))
            {
                return value;
            }

            currentTemplate = newTemplate as IDocumentInfo;
            // Unlike the report selector, a result that is not a document keeps the old value
            // instead of producing an empty attribute.
            if (currentTemplate == null)
            {
                return value;
            }

            // A new attribute is built, leaving the previously stored one untouched.
            currentTemplateAttr = new TemplateAttribute();
            currentTemplateAttr.TemplateID = currentTemplate.ID;
            currentTemplateAttr.TemplateName = currentTemplate.Name;
            
            return currentTemplateAttr;
        }
    }
}
