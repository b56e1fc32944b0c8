/*
 * Sets how the team-assign-member activity is drawn in the workflow designer: a forward-diagonal
 * gradient from white smoke to a colour parsed from an HTML hex string, with a gray border. Only
 * appearance is set here; every other theme value comes from the base ActivityDesignerTheme.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;

using Aspose.Words;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    public class TeamAssignMemberActivityTheme : ActivityDesignerTheme
    {
        public TeamAssignMemberActivityTheme(WorkflowTheme theme)
            : base(theme)
        {
            this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
            this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = ColorTranslator.FromHtml("#3377DD");
            this.BorderColor = Color.Gray;
        }
    }
}
