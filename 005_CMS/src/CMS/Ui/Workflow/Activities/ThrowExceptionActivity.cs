/*
 * Testing activity that always throws when executed, shown only when the testing configuration
 * switch is on, so failure handling in workflows can be tried.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Workflow.ComponentModel.Compiler;
using System.Workflow.ComponentModel.Serialization;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using CMS.Business.Util;
using CMS.Config;
using CMS.Business.Workflow;
using CMS.Business;
using CMS.Business.DataDriven;
using CMS.Business.User;
using CMS.Business.Workflow.Activities;
using CMS.Business.Workflow.Requests;



namespace CMS.Ui.Workflow.Activities
{    
    public class ThrowExceptionActivity : AActivity
    {
        /// <summary>
        /// Hidden from the property grid; groups the activity under a testing category.
        /// </summary>
        [Browsable(false)]
        public override string Category
        {
            get
            {
                return "Testing";
            }
        }


        public ThrowExceptionActivity()
        {
            this.Title = toolboxName = "Throw Exception";
        }

        /// <summary>
        /// Off unless testing is switched on in configuration.
        /// </summary>
        public override Boolean IsEnabled
        {
            get
            {
                return CMSConfigurationSettings.GetConfigBoolean("cms.workflow.testing", false);
            }
        }

        /// <summary>
        /// Throws every time it runs and never returns a status.
        /// </summary>
        protected override ActivityExecutionStatus Execute(ActivityExecutionContext context)
        {
            throw new Exception("Testing");
        }
    }
}
