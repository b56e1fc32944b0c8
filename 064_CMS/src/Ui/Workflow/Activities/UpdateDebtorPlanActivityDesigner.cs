/*
 * Gives UpdateDebtorPlanActivity its look in the workflow designer. The designer class adds
 * nothing to AActivityDesigner except the theme attribute, and the theme fills the box with one
 * pale green and draws a grey border.
 */
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Plugin;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(UpdateDebtorPlanActivityTheme))]
    public class UpdateDebtorPlanActivityDesigner : AActivityDesigner
    {
        public UpdateDebtorPlanActivityDesigner()
        {
        }
    }

    public class UpdateDebtorPlanActivityTheme : ActivityDesignerTheme
    {
        public UpdateDebtorPlanActivityTheme(WorkflowTheme theme) : base(theme)
        {
            // Both gradient colours are equal, so the forward-diagonal mode produces a flat fill.
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = System.Drawing.ColorTranslator.FromHtml("#c6ebc6");
            this.BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#c6ebc6");
            this.BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
