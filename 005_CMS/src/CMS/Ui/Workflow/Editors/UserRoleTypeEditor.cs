/*
 * Picks a user or role value for an activity property through a modal editor form loaded by its
 * type name. Unlike the text and numeric editors, only the current value is passed to the form,
 * not the property's display name. The form's result is used only when Invoke returns true.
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
    public class UserRoleTypeEditor : UITypeEditor
    {
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.UserRoleAttributeEditor, IxvoTor";

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context == null || context.Instance == null)
            {
                // The base style, None, applies when no object is being edited, so no edit button
                // is offered.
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

                Type type = Type.GetType(UI);
                // A null type from a missing assembly and a type that does not implement
                // IActivityAttributeEditor both end in the logged error below.
                IActivityAttributeEditor editor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (editor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                object _value = null;
                // The single-element array is the form's whole input. _value stays null unless the
                // form sets it.
                if (editor.Invoke(new object[] { value }, ref _value))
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
