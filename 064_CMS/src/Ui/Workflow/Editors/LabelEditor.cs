/*
 * Property-grid editor for label collections on label activities. It works out from the edited
 * activity whether client or matter labels apply. It then loads the label editor form by its
 * assembly-qualified name and runs it modally with the current value and that label type. If the
 * form can't be loaded or returns false, the original value is returned unchanged.
 */
using Constants = LANBEREX.Accounting.Interface.Constants;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow.Activities;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace CMS.Ui.Workflow.Editors
{
    public class LabelEditor : UITypeEditor
    {
        #region Constant
        private const string UI = "CMS.Ui.Workflow.Editors.Forms.LabelEditor, IxmeVex.Workflow.UiLibrary";
        #endregion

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

            // Client is the default. The instance's string form is searched for the activity class
            // name: text containing MatterLabelActivity switches to matter labels, and everything
            // else stays client.
            Constants.LabelType labelType = Constants.LabelType.Client;
            string instance = context.Instance.ToString();

            if (instance.Contains("MatterLabelActivity"))
            {
                labelType = Constants.LabelType.Matter;
            }
            else if (instance.Contains("ClientLabelActivity"))
            {
                labelType = Constants.LabelType.Client;
            }

            var editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            try
            {


                var type = Type.GetType(UI);
                // A missing type and a type that does not implement IActivityAttributeEditor both
                // end in the logged error below.
                var activityEditor = type == null ? null : Activator.CreateInstance(type) as IActivityAttributeEditor;

                if (activityEditor == null)
                {
                    CMSLogger.Logger.Error(string.Format("It was not possible to load the Editor for class {0}", UI));
                    return value;
                }

                var object2Return = (object)null;
                // The form receives the current value first and the label type second.
                var res = activityEditor.Invoke(new object[] { value, labelType }, ref object2Return);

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
