/*
 * Designer for the email activities that adds nothing to its base except the EmailTheme colours.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System.Workflow.ComponentModel.Design;

    [ActivityDesignerTheme(typeof(EmailTheme))]
    public class EmailDesigner : AActivityDesigner
    {
        /// <summary>
        /// default constructor
        /// </summary>
        public EmailDesigner()
        {
        }
    }
}
