using System.Drawing;
using System.Windows.Forms;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;
using System.Workflow.Activities;
using System.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// An activity designer, which is used in the Workflow Designer to show a
	/// payment request activity in a workflow designer.
	/// </summary>
	[ActivityDesignerTheme( typeof( PaymentRequestActivityTheme ) )]
	public class PaymentRequestActivityDesigner : AActivityDesigner
	{
		public PaymentRequestActivityDesigner() {}
	}


	/// <summary>
	/// The designer theme used to show a payment request activity
	/// </summary>
	public class PaymentRequestActivityTheme : System.Workflow.ComponentModel.Design.ActivityDesignerTheme
	{


		public PaymentRequestActivityTheme( System.Workflow.ComponentModel.Design.WorkflowTheme theme )
			: base( theme )
		{
			// Both gradient colours are the same, so the designer shape appears as a flat fill in
			// spite of the diagonal gradient mode.
			this.BackgroundStyle = System.Drawing.Drawing2D.LinearGradientMode.ForwardDiagonal;
			this.BackColorStart = ColorTranslator.FromHtml( "#c6ebc6" );
			this.BackColorEnd = ColorTranslator.FromHtml( "#c6ebc6" );
			this.BorderColor = ColorTranslator.FromHtml( "#8C8E8C" );
		}
	}
}
