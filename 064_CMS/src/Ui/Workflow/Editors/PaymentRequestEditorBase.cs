/*
 * Base editor for payment-request properties: a subclass names its form in ui, and EditValue
 * builds that form by reflection and runs it modally. The edited value goes in as the only
 * argument. The form's output is used only when Invoke returns true; any other outcome, including
 * a form that can't be loaded, returns the value unchanged.
 */
using LANBEREX.Accounting.Interface;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace CMS.Ui.Workflow.Editors
{

    /// <summary>
    /// Editor class used to decorate Activity Attributes so they use the correct Editor in Workflow Designer
    /// </summary>
    public abstract class PaymentRequestEditorBase : UITypeEditor
    {
        /// <summary>
        /// Set by each subclass constructor to the form's assembly-qualified type name; empty by
        /// default.
        /// </summary>
        protected string ui = string.Empty;



        /// <summary>
        /// Without a context instance there is nothing to edit, so the base style is used instead
        /// of a modal dialog.
        /// </summary>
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
            var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            try
            {


                // Both an unknown type name and a type lacking IActivityAttributeEditor are logged
                // and leave the value as it was.
                var type = Type.GetType(ui);
                var activityEditor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (activityEditor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", ui));
                    return value;
                }

                var object2Return = (object)null;
                var res = activityEditor.Invoke(new object[] { value }, ref object2Return);

                // Invoke returning false means the edit was not accepted, so the old value stays.
                if (!res)
                {
                    return value;
                }

                return object2Return;
            }
            finally
            {


            }
        }
    }
}
