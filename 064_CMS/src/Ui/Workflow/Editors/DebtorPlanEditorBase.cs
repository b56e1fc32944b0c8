/*
 * Shared property-grid editor for activity properties: a subclass sets only ui, an
 * assembly-qualified type name. EditValue creates that type and runs it as a modal editor on the
 * current value. The original value is returned whenever the form can't be loaded or its result is
 * declined, so the property is left unchanged.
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
    public abstract class DebtorPlanEditorBase : UITypeEditor
    {
        /// <summary>
        /// Assembly-qualified name of the editor form; it stays empty unless a subclass constructor
        /// assigns it.
        /// </summary>
        protected string ui = string.Empty;



        /// <summary>
        /// The modal style is offered only when there is an instance being edited; otherwise the
        /// base style applies.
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


                // A type that isn't found and one that doesn't implement IActivityAttributeEditor
                // both lead to the logged error below.
                var type = Type.GetType(ui);
                var activityEditor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (activityEditor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", ui));
                    return value;
                }

                var object2Return = (object)null;
                var res = activityEditor.Invoke(new object[] { value }, ref object2Return);

                // A false result counts as a cancel and keeps the old value.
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
