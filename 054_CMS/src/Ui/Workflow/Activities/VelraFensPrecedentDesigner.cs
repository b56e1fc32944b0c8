/*
 * Gives the activity's designer a theme: a diagonal gradient from WhiteSmoke to a fixed grey, with
 * a gray border.
 */
using CMS.Ui.Workflow.Activities;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Security.Permissions;
using System.Workflow.ComponentModel.Design;


namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// The theme attribute is all that separates this designer from AActivityDesigner.
    /// </summary>
    [ActivityDesignerTheme(typeof(VelraFensPrecedentDesignerTheme))]
    public class VelraFensPrecedentDesigner : AActivityDesigner
    {
    }

    public class VelraFensPrecedentDesignerTheme : System.Workflow.ComponentModel.Design.ActivityDesignerTheme
    {
        public VelraFensPrecedentDesignerTheme(WorkflowTheme theme)
            : base(theme)
        {
            BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            BackColorStart = Color.WhiteSmoke;
            BackColorEnd = ColorTranslator.FromHtml("#8C8E8C");
            BorderColor = Color.Gray;
        }
    }
}
