namespace CMS.Ui.Workflow.Editors
{
    class DebtorPlanEditor : DebtorPlanEditorBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DebtorPlanEditor"/> class.
        /// </summary>
        public DebtorPlanEditor()
            : base()
        {
            // The assembly-qualified form name is resolved only when the property is edited. A
            // mismatch shows up as a logged error, not a build failure.
            ui = "CMS.Ui.Workflow.Editors.Forms.DebtorPlanEditor, IxmeVex.Workflow.UiLibrary";
        }
    }
}
