namespace CMS.Ui.Workflow.Activities
{
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.ComponentModel;
    using System.Windows.Forms;
    using System.ComponentModel.Design;
    using CMS.Server;
    using CMS.Server.Documents;
    using CMS.Server.Documents.Workflow;
    using CMS.Shared.Documents.Workflow.Models;
    using CMS.Business.Documents;
    using CMS.Business.Exceptions;
    using CMS.Schemas;
    using CMS.Business.Util;
    using CMS.Shared.Collections;
    using CMS.Server.Models;
    using CMS.Business;
    using CMS.Business.Models;
    using CMS.Server.Services;
    using CMS.Shared;
    using CMS.Ui.Shared;
    using CMS.Ui.Documents;
    using CMS.Shared.Documents.Models;
    using CMS.Ui.Shared.Workflow;
    using CMS.Business.Util.Collections;
    using CMS.Shared.Util;
    using CMS.Ui.WorkspaceTemplate;
    using CMS.Shared.Services;
    using CMS.Server.Documents.Util;
    using CMS.Server.Sync;
    using CMS.Server.Reports;
    using CMS.Shared.Reports.Models;
    using CMS.Shared.Models;
    using CMS.Shared.Reports;
    using CMS.Ui.Util;
    using CMS.Security.Providers;
    using CMS.Security.Names;
    using CMS.Reports;
    using CMS.Sync;
    using Common;
    using System.Workflow.Runtime;
    using System.Workflow.Activities;
    using System.Workflow.Activities.Rules;
    using log4net;

    public class CMSWorkflowEventLog
    {
        /// <summary>
        /// Filled in on first use of Logger and shared by every caller afterwards.
        /// </summary>
        protected static ILog logger;

        public static ILog Logger
        {
            get
            {
                // Lazy creation without a lock; two threads racing here both get the same named
                // logger from log4net, so the only effect is an extra lookup.
                if (logger == null)
                    logger = LogManager.GetLogger("WorkflowEvent");

                return logger;
            }
        }
    }
}
