/*
 * Opens the entity search form for a single entity, with conflict and prospect entries hidden and
 * both copy buttons disabled. The inputs are not read. On OK it writes a text label for the chosen
 * entity into output and returns true; on cancel it returns false.
 */
using CMS.Business.DataDriven;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;
using CMS.Ui.Forms.Entity;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Editors.Forms
{
    public class EntityAttributeEditor : IActivityAttributeEditor
    {
        public bool Invoke(object[] inputs, ref object output)
        {
            EntitySearchForm attributeForm = new EntitySearchForm(false);

            attributeForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            attributeForm.IsMultiSelect = false;
            attributeForm.ShowConflict = false;
            attributeForm.ShowProspect = false;
            attributeForm.CopyAllButton.Enabled = false;
            attributeForm.CopyButton.Enabled = false;

            if (System.Windows.Forms.DialogResult.Cancel == attributeForm.ShowDialog())
            {
                return false;
            }

            // Example: an entity named "Main Office" with ID 42 gives "Main Office(42)".
            output = attributeForm.SelectedEntity.Name + "(" + attributeForm.SelectedEntity.ID.ToString() + ")";
            return true;
        }
    }
}
