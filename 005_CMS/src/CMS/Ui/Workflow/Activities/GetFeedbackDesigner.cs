using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Theme for the activity designer
	/// </summary>
	[ActivityDesignerTheme(typeof(GetFeedbackTheme))]
	public class GetFeedbackDesigner : AActivityDesigner
	{
	}
}
