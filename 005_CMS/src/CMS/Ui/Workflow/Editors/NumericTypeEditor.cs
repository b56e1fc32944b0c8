/*
 * Opens a modal editor for a numeric activity property in the property grid. GetEditStyle reports
 * Modal only when an instance is being edited. EditValue loads the editor form by its
 * assembly-qualified type name and passes it the current value and the property's display name. It
 * returns the edited value when the form reports success, and the original value otherwise.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors
{
    public class NumericTypeEditor : UITypeEditor
    {
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.NumericAttributeEditor, IxvoTor";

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
            if (context == null || context.Instance == null || provider == null) return value;

            IWindowsFormsEditorService svc = null;

            try
            {
                svc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                // Type.GetType returns null if the UI assembly cannot be found; the null check
                // below handles that.
                Type type = Type.GetType(UI);
                // Activator uses the parameterless constructor. The as-cast yields null when the
                // type does not implement IActivityAttributeEditor; that case is logged and the
                // value is left unchanged.
                IActivityAttributeEditor editor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object _value = null;
                // Invoke fills _value through the ref parameter and returns true to accept. On
                // false, the property keeps its old value.
                if (editor.Invoke(new object[] { value, context.PropertyDescriptor.DisplayName}, ref _value))
                {
                    return _value;
                }

                return value;
            }
            finally
            {
                svc = null;
            }
        }
    }
}
