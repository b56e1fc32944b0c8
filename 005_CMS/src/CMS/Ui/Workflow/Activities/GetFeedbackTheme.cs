using System.Drawing;
using System.Drawing.Drawing2D;
using System.Workflow.ComponentModel.Design;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// A theme for the GetFeedback activity.
	/// </summary>
	public class GetFeedbackTheme : ActivityDesignerTheme
	{
		/// <summary>
		/// Initialises an instance of this type.
		/// </summary>
		/// <param name="theme"></param>
		public GetFeedbackTheme(WorkflowTheme theme)
			: base(theme)
		{
			// The gradient runs from WhiteSmoke in the top-left corner to the end colour in the
			// bottom-right.
			this.BackgroundStyle = LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = Color.WhiteSmoke;
			this.BackColorEnd = ColorTranslator.FromHtml("#E0EEEE");
			this.BorderColor = ColorTranslator.FromHtml("#8C8E8C");
		}
	}
}
