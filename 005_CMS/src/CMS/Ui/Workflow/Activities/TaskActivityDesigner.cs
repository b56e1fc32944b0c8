/*
 * Gives the task activity a designer that adds nothing to AActivityDesigner except the
 * TaskActivityTheme colouring attached by the attribute.
 */
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(TaskActivityTheme))]
    public class TaskActivityDesigner : AActivityDesigner
    {
    }
}
