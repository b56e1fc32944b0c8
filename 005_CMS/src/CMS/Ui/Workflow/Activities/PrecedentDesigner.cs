/*
 * Designer for PrecedentActivity; its only role is to attach PrecedentTheme.
 */
using System.Workflow.Activities;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;

using System.ComponentModel.Design;


namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(PrecedentTheme))]
	public class PrecedentDesigner : AActivityDesigner
	{
	
	}
}
