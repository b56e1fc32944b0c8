/*
 * Gives the matter label activity's designer shape a flat light green fill, since the gradient's
 * start and end colours match, and a grey border.
 */
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// MatterLabel workflow activity theme
	/// </summary>
	public class MatterLabelActivityTheme : ActivityDesignerTheme
	{
		/// <inheritdoc/>
		public MatterLabelActivityTheme(WorkflowTheme theme) : base(theme)
		{
			BackgroundStyle = LinearGradientMode.ForwardDiagonal;
			BackColorStart = System.Drawing.ColorTranslator.FromHtml("#c6ebc6"); //Light Green
			BackColorEnd = System.Drawing.ColorTranslator.FromHtml("#c6ebc6");
			BorderColor = System.Drawing.ColorTranslator.FromHtml("#8C8E8C");
		}
	}
}
