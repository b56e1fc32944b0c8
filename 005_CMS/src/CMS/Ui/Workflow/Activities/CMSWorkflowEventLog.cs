/*
 * Gives workflow activities a shared log4net logger named "WorkflowEvent". It is created on the
 * first read of Logger and then kept in a static field for every later call.
 */
namespace CMS.Ui.Workflow.Activities
{
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using CMS.Server;
    using CMS.Business.Exceptions;
    using CMS.Business.Util;
    using CMS.Business;
    using CMS.Shared;
    using CMS.Ui.Shared;
    using CMS.Ui.Util;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using log4net;

    public class CMSWorkflowEventLog
    {
        protected static ILog logger;

        public static ILog Logger
        {
            get
            {
                // The field is protected, so a subclass may assign it first; a non-null value is
                // then returned unchanged and GetLogger is skipped.
                if (logger == null)
                    logger = LogManager.GetLogger("WorkflowEvent");

                return logger;
            }
        }
    }
}
