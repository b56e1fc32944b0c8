/*
 * Opens the data-driven attribute form, filtered to the entity model, with the branch attributes
 * from inputs[0]. On OK it returns the form's value through output. It returns false when the
 * input count is not exactly one or the dialog is cancelled.
 */
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Workflow.Activities;
using CMS.Business.DataDriven;

namespace CMS.Ui.Workflow.Editors.Forms
{
    public class EntitySelectionEditor : IActivityAttributeEditor
    {
        public bool Invoke(object[] inputs, ref object output)
        {
            if (inputs.Length != 1)
            {
                return false;
            }
            DataDrivenAttributeForm attributeForm = new DataDrivenAttributeForm();
            attributeForm.FilterModel = KnownDataDrivenEntities.ENTITY;
            // A renderer given as a "type,assembly" name string, so the renderer's assembly is
            // named here only as text.
            attributeForm.FilterUIRender = "CMS.Ui.DataDriven.Render.OneToOneTypeRenderer,CMSOneToManyRendererLibrary";
            // An input that is not a BranchAttributeCollection reaches the form as null.
            attributeForm.Value = inputs[0] as BranchAttributeCollection;
            attributeForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if (System.Windows.Forms.DialogResult.Cancel == attributeForm.ShowDialog())
            {
                return false;
            }

            output = attributeForm.Value;
            return true;
        }
    }
}
