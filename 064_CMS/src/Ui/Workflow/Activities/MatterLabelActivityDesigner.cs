using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.Runtime;
using CMS.Business.DataDriven;
using CMS.Business.Util;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Editors;

namespace CMS.Ui.Workflow.Activities
{
	/// <summary>
	/// Activity designer to support the MatterLabel activity.
	/// </summary>
	[ActivityDesignerTheme(typeof(MatterLabelActivityTheme))]
	public class MatterLabelActivityDesigner : AActivityDesigner
	{
	}
}
