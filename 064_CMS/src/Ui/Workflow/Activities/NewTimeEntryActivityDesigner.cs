/*
 * Gives the time entry activity a designer that adds nothing to AActivityDesigner, and a theme
 * that draws its shape in light green with a grey border.
 */
using System.ComponentModel.Design;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(NewTimeEntryActivityTheme))]
    public class NewTimeEntryActivityDesigner : AActivityDesigner
    {
        public NewTimeEntryActivityDesigner()
        {
        }

    }

    public class NewTimeEntryActivityTheme : ActivityDesignerTheme
    {
        public NewTimeEntryActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            // The start and end colours are the same, so the diagonal gradient shows as one flat
            // colour.
            this.BackColorStart = ColorTranslator.FromHtml("#c6ebc6");
            this.BackColorEnd = ColorTranslator.FromHtml("#c6ebc6");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
