/*
 * Designer theme for the email activities: a diagonal gradient from white smoke to antique white
 * with a mid-grey border.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Workflow.ComponentModel.Design;

    public class EmailTheme : ActivityDesignerTheme
    {
        public EmailTheme(WorkflowTheme theme)
            : base(theme)
        {
            BackgroundStyle = LinearGradientMode.ForwardDiagonal;

            BackColorStart = Color.WhiteSmoke;
            BackColorEnd = Color.AntiqueWhite;
            BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
