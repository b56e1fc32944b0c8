/*
 * Opens the HotDocs template picker as a workflow attribute editor, with the current template
 * string preselected, and returns the chosen template location in output. It returns false when
 * the input count is not exactly one, when the user cancels or when an exception is logged.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using CMS.Ui.Forms.HotDocs;
using CMS.Business.Workflow.Activities;
using CMS.Business.Util;

namespace CMS.Ui.Workflow.Editors.Forms.HotDocs
{
    public class HotDocsSelectorTypeEditor : IActivityAttributeEditor
    {
        public bool Invoke(object[] inputs, ref object output)
        {
            if (inputs.Length != 1)
            {
                return false;
            }
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                HotDocsSelectionForm form = new HotDocsSelectionForm();
                if (inputs[0] is string && !string.IsNullOrWhiteSpace(inputs[0] as string))
                {
                    // The stored string is used as both name and location so that the form can
                    // mark it selected.
                    form.Selected = new Dictionary<string, string> { { inputs[0] as string, inputs[0] as string } };
                }

                if (form.ShowDialog() != DialogResult.OK)
                {
                    return false;
                }
                Dictionary<string, string> Selected = form.Selected;
                // When several entries are selected, output keeps the value of the last one
                // enumerated; an empty selection leaves output unchanged and still returns true.
                foreach (string templateName in Selected.Keys)
                {
                    output = Selected[templateName];
                }
                return true;
            }
            catch (Exception ex)
            {
                CMSLogger.Logger.Error(ex);
                return false;
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }
    }
}
