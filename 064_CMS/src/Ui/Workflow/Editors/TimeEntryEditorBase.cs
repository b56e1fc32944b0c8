/*
 * Base editor for time-entry properties: each subclass sets ui to a form type name, and EditValue
 * creates that form by reflection and runs it with the current value. The form's output replaces
 * the value only when Invoke returns true. A missing form or a declined edit leaves the property
 * unchanged.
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
    public abstract class TimeEntryEditorBase : UITypeEditor
    {
        /// <summary>
        /// Holds the form's assembly-qualified type name; each subclass constructor fills it in.
        /// </summary>
        protected string ui = string.Empty;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // A modal dialog is offered only when an instance is being edited; otherwise the base
            // style applies.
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


                // An unresolved name or a type without IActivityAttributeEditor is logged, and the
                // value is returned as it was.
                var type = Type.GetType(ui);
                var activityEditor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (activityEditor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", ui));
                    return value;
                }

                var object2Return = (object)null;
                var res = activityEditor.Invoke(new object[] { value }, ref object2Return);

                // Invoke returning false is treated as a cancel, so the old value is kept.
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
