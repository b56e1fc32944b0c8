/*
 * Provides the designer that UpdatePermissionsActivity names through its Designer attribute. It
 * adds nothing to AActivityDesigner except the theme attribute, which gives the activity its own
 * background and border colours on the design surface.
 */
using System.Workflow.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Drawing.Design;
using System.ComponentModel.Design;
using CMS.Ui.Workflow.Editors;
using System.Workflow.ComponentModel;
using CMS.Business.Workflow;
using CMS.Business.Workflow.Requests;
using CMS.Ui.Workflow.Activities;
using CMS.Business.Workflow.Activities;
using System.Workflow.Runtime;
using CMS.Business.User;
using CMS.Business;
using CMS.Business.DataDriven;
using System.Windows.Forms;
using System.Security.Principal;
using CMS.DataDriven;
using CMS.Business.Util;


namespace CMS.Ui.Workflow.Activities
{
    [ActivityDesignerTheme(typeof(UpdatePermissionsActivityTheme))]
    public class UpdatePermissionsActivityDesigner : AActivityDesigner
    {
        public UpdatePermissionsActivityDesigner()
        {
        }
    }
}
