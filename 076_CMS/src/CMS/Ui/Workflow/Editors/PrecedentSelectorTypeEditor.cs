using System;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace CMS.Ui.Workflow.Editors
{
    /// <summary>
    /// The UI type editor for the Precedent file selector
    /// </summary>
    public class PrecedentSelectorTypeEditor : UITypeEditor
    {
        /// <summary>
        /// Modal editing is offered only when there is an object being edited; otherwise the base
        /// style applies.
        /// </summary>
        public override System.Drawing.Design.UITypeEditorEditStyle
            GetEditStyle(ITypeDescriptorContext context)
        {
            //If we have an instance of the type
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.Modal;
            }

            //No UI but we return a style
            return base.GetEditStyle(context);
        }

        /// <summary>
        /// Returns the chosen file path, or the original value when there is no context, instance
        /// or service provider.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context,
            IServiceProvider provider, object value)
        {
            //If we have an instance of the type and a service provider
            if ((context != null && context.Instance != null)
                && provider != null)
            {
                //Get the editor service
                IWindowsFormsEditorService editorService =
                    (IWindowsFormsEditorService)provider.GetService(
                    typeof(IWindowsFormsEditorService));

                //Create the file dialog
                OpenFileDialog open = new OpenFileDialog();

                open.Filter = "All Files (*.*)|*.*";
                open.CheckFileExists = true;

                // A value that is not a string throws an invalid cast exception here.
                string strValue = (string)value;

                // A path that no longer exists is dropped, so the dialog opens without a
                // preselected file.
                if (!File.Exists(strValue))
                {
                    strValue = null;
                }

                open.FileName = strValue;

                using (open)
                {
                    DialogResult result = open.ShowDialog();
                    if (result == DialogResult.OK)
                    {
                        // On cancel, strValue stays as the existing path or null, so a missing
                        // file is cleared rather than kept.
                        strValue = open.FileName;
                    }
                }

                return strValue;
            }

            return value;
        }

    }
}
