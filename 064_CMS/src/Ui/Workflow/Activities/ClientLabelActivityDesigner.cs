/*
 * Sets how the client label activity looks in the workflow designer. The designer class adds
 * nothing to AActivityDesigner and only binds the theme below through its attribute.
 */
using CMS.Business.Util;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel.Compiler;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Designer class for the client label activity.
    /// </summary>
    [ActivityDesignerTheme(typeof(ClientLabelActivityTheme))]
    public class ClientLabelActivityDesigner : AActivityDesigner
    {

    }

    /// <summary>
    /// Designer theme class.
    /// </summary>
    public class ClientLabelActivityTheme : ActivityDesignerTheme
    {
        public ClientLabelActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            // The start and end colors are identical, so the diagonal gradient shows as a flat
            // fill with a separate border color.
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;

            this.BackColorStart = ColorTranslator.FromHtml("#c6ebc6");
            this.BackColorEnd = ColorTranslator.FromHtml("#c6ebc6");
            this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
        }
    }
}
