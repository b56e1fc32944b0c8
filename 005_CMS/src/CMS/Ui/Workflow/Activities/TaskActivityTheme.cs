/*
 * Sets how the task activity is drawn in the workflow designer: a forward-diagonal gradient from
 * white smoke to green, with a border colour parsed from an HTML hex string by ColorTranslator.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
	public class TaskActivityTheme : ActivityDesignerTheme
	{
        public TaskActivityTheme(WorkflowTheme theme)
			: base(theme)
		{
			this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = Color.WhiteSmoke;
            this.BackColorEnd = Color.Green;
			this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
		}
	}
}
