/*
 * Reuses the debtor-plan editor base and supplies only the user-or-group form's type name.
 */
namespace CMS.Ui.Workflow.Editors
{
    public class UserOrGroupEditor : DebtorPlanEditorBase
    {
  

        public UserOrGroupEditor()
            : base()
        {
            ui = "CMS.Ui.Workflow.Editors.Forms.UserOrGroupEditor, IxmeVex.Workflow.UiLibrary";
        }

  
}
}
