/*
 * Gives the team-assign-member activity a designer that adds nothing to AActivityDesigner beyond
 * the TeamAssignMemberActivityTheme linked by the attribute, which decides how the activity is
 * drawn.
 */
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Activities;

using Aspose.Words;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(TeamAssignMemberActivityTheme))]
    public class TeamAssignMemberActivityDesigner : AActivityDesigner
    {
    }
}
