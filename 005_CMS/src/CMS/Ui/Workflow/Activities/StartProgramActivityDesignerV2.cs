/*
 * Gives the start program activity its look on the design surface. The designer adds nothing to
 * its base and serves to carry the theme attribute. The theme is built from the workflow theme
 * passed in and paints a diagonal gradient with a gray border.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.Runtime.Hosting;
using CMS.Business.Workflow;
using CMS.Ui.Workflow.Activities;

namespace CMS.Ui.Workflow.Activities
{
    /// <summary>
    /// Concrete instance of the base activity designer for the start program activity.
    /// </summary>
    [ActivityDesignerTheme(typeof(CMS.Ui.Workflow.Activities.StartProgramActivityTheme))]
    public class StartProgramActivityDesigner : AActivityDesigner
    {
        public StartProgramActivityDesigner()
        {
        }
    }

    /// <summary>
    /// Theme for the start program designer.
    /// </summary>
    public class StartProgramActivityTheme : System.Workflow.ComponentModel.Design.ActivityDesignerTheme
    {
        /// <summary>
        /// Overrides the default constructor to set teh gradient for this activity.
        /// </summary>
        /// <param name="theme"></param>
        public StartProgramActivityTheme(System.Workflow.ComponentModel.Design.WorkflowTheme theme)
            : base(theme)
        {
            // ForwardDiagonal runs the gradient from the top-left corner to the bottom-right, from
            // BackColorStart to BackColorEnd. BackColorEnd is parsed from an HTML hex colour
            // string.
            this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#9DA3CC");
            this.BorderColor = Color.Gray;
        }
    }
}
