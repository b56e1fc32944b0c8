/*
 * Base editor for rate-set properties. The subclass supplies the form's type name in ui; EditValue
 * creates the form by reflection, passes the current value, and returns the form's result only
 * when Invoke reports success. A form that can't be found or created, or an edit that is declined,
 * returns the incoming value unchanged.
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
    public abstract class RateSetEditorBase : UITypeEditor
    {
        /// <summary>
        /// Form type name supplied by the subclass constructor; empty until then.
        /// </summary>
        protected string ui = string.Empty;



        /// <summary>
        /// The modal style needs an instance under edit; otherwise the base style is returned.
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


                // If the name can't be resolved or the type isn't an IActivityAttributeEditor, the
                // failure is logged and the value is returned unchanged.
                var type = Type.GetType(ui);
                var activityEditor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (activityEditor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", ui));
                    return value;
                }

                var object2Return = (object)null;
                var res = activityEditor.Invoke(new object[] { value }, ref object2Return);

                // A false result from Invoke keeps the incoming value.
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
